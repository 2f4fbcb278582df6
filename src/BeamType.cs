/*
 * Holds beam section types in parallel arrays indexed by type position. It turns each kind code
 * and parameter string into a SectPara and gives each type a number starting at 1.
 */
namespace TORLAREL
{
    public class BeamType
    {
        public long[] BeamTypeID;
        public int[] BeamTypeNo;
        public string[] BeamTypeName;
        public int[] BeamTypeMat;
        public int[] BeamTypeKind;
        public string[] BeamTypePara;
        public SectPara[] BeamSectPara;
        public int[][] BeamTypeDef;
        public int BeamTypeNum;

        public int[] SIMIndex;

        /// <summary>
        /// BeamTypeNum sets the count, so BeamTypeKind and BeamTypePara must hold at least that
        /// many entries. Parsing is delegated to Materials.SectionConverter.ParseSection.
        /// </summary>
        public void GetSectPara()
        {
            BeamSectPara = new SectPara[BeamTypeNum];

            for (int i = 0; i < BeamTypeNum; i++)
            {
                BeamSectPara[i] = Materials.SectionConverter.ParseSection(BeamTypeKind[i], BeamTypePara[i]);
            }
        }

        /// <summary>
        /// Position i gets i + 1, so three types get 1, 2 and 3.
        /// </summary>
        public void GetSIMIndex()
        {
            SIMIndex = new int[BeamTypeNum];
            int n = 0;

            for (int i = 0; i < BeamTypeNum; i++)
            {
                n = n + 1;
                SIMIndex[i] = n;
            }
        }
    }
}
