/*
 * Holds brace section types in parallel arrays indexed by type position. It parses each kind code
 * and parameter string into a SectPara and gives each type a number starting at 1.
 */
namespace TORLAREL
{
    public class BraceType
    {
        public long[] BraceTypeID;
        public int[] BraceTypeNo;
        public string[] BraceTypeName;
        public int[] BraceTypeMat;
        public int[] BraceTypeKind;
        public string[] BraceTypePara;
        public SectPara[] BraceSectPara;
        public int BraceTypeNum;

        public int[] SIMIndex;

        /// <summary>
        /// BraceTypeNum sets the count, so BraceTypeKind and BraceTypePara must hold at least that
        /// many entries.
        /// </summary>
        public void GetSectPara()
        {
            BraceSectPara = new SectPara[BraceTypeNum];

            for (int i = 0; i < BraceTypeNum; i++)
            {
                BraceSectPara[i] = Materials.SectionConverter.ParseSection(BraceTypeKind[i], BraceTypePara[i]);
            }
        }

        /// <summary>
        /// Position i gets i + 1, so four types get 1 to 4.
        /// </summary>
        public void GetSIMIndex()
        {
            SIMIndex = new int[BraceTypeNum];
            int n = 0;

            for (int i = 0; i < BraceTypeNum; i++)
            {
                n = n + 1;
                SIMIndex[i] = n;
            }
        }
    }
}
