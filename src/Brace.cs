/*
 * Holds brace data in parallel arrays. One-dimensional arrays hold the brace definitions, and
 * jagged Mdl, Pro and SIM arrays are addressed by a row index and an element index. GetSIMIndex
 * gives every element a running number that continues from row to row.
 */
namespace TORLAREL
{
    public class Brace
    {
        public long[] BraceID;
        public int[] BraceNo;
        public long[] StdFlrID;
        public long[] BraceTypeID;
        public long[] BraceStartNodeID;
        public long[] BraceEndNodeID;
        public int[] EccStartX;
        public int[] EccStartY;
        public int[] EccStartZ;
        public int[] EccEndX;
        public int[] EccEndY;
        public int[] EccEndZ;
        public double[] Rotation;
        public double[] EX;
        public double[] EY;
        public long[][] MdlBraceID;
        public long[][] MdlBraceTypeID;
        public int[][] SIMTypeIndex;

        public long[][] MdlStartID;
        public long[][] MdlEndID;
        public int[][] SIMStartIndex;
        public int[][] SIMEndIndex;
        public int[][] MdlFy;
        public int[][] MdlFyv;

        public Point[][] MdlStartLoc;
        public Point[][] MdlEndLoc;
        public double[][] MdlRot;
        public int[][] MdlSeismisGrade;
        public int[][] MdlMaterialType;
        public int[][] MdlBraceLocInfo;


        public int[][] MdlEX;
        public int[][] MdlEY;

        public int BraceNum;

        public long[][] ProBraceID;
        public long[][] ProStartID;
        public long[][] ProEndID;
        public int[][] ProBraceIndex;

        /// <summary>
        /// Filled only by GetSIMIndex; it is not updated when MdlBraceID changes later.
        /// </summary>
        public int[][] SIMIndex;

        /// <summary>
        /// Sizes SIMIndex like MdlBraceID and numbers elements from 1 across rows. Null rows stay
        /// null and use no numbers, so rows of lengths 3, null and 1 give [1,2,3], null and [4].
        /// MdlBraceID must be set first.
        /// </summary>
        public void GetSIMIndex()
        {
            int n = 0;
            SIMIndex = new int[MdlBraceID.Length][];
            for (int i = 0; i < MdlBraceID.Length; i++)
            {
                if (MdlBraceID[i] != null)
                {
                    SIMIndex[i] = new int[MdlBraceID[i].Length];
                    for (int j = 0; j < MdlBraceID[i].Length; j++)
                    {
                        n = n + 1;
                        SIMIndex[i][j] = n;
                    }
                }
            }
        }
    }
}
