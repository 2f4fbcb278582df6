/*
 * Holds column section types in parallel arrays. It parses each type into a SectPara and gives
 * each type a number starting at 1. Both methods take their count from ColumnTypeID.Length, not
 * from ColumnTypeNum.
 */
namespace TORLAREL
{
    public class ColumnType
    {
        public long[] ColumnTypeID;
        public int[] ColumnTypeNo;
        public string[] ColumnTypeName;
        public int[] ColumnTypeMat;
        public int[] ColumnTypeKind;
        public string[] ColumnTypePara;
        public SectPara[] ColumnSectPara;
        public int ColumnTypeNum;
        public int originTypeNum;

        public int[] SIMIndex;

        /// <summary>
        /// ColumnTypeKind and ColumnTypePara must be at least as long as ColumnTypeID, since each
        /// position i is parsed by Materials.SectionConverter.ParseSection.
        /// </summary>
        public void GetSectPara()
        {
            ColumnSectPara = new SectPara[ColumnTypeID.Length];

            for (int i = 0; i < ColumnTypeID.Length; i++)
            {
                ColumnSectPara[i] = Materials.SectionConverter.ParseSection(ColumnTypeKind[i], ColumnTypePara[i]);
            }
        }

        /// <summary>
        /// Produces 1 to ColumnTypeID.Length in order, one number per type position.
        /// </summary>
        public void GetSIMIndex()
        {
            SIMIndex = new int[ColumnTypeID.Length];
            int n = 0;

            for (int i = 0; i < ColumnTypeID.Length; i++)
            {
                n = n + 1;
                SIMIndex[i] = n;
            }
        }

    }
}
