/*
 * Holds wall hole data: one-dimensional arrays per hole definition, jagged arrays addressed by row
 * and element, and four location arrays. GetSIMIndex numbers every element of MdlWallHoleID from 1
 * in one running count.
 */
namespace TORLAREL
{
    public class WallHole
    {
        public long[] WallHoleID;
        public int[] WallHoleNo;
        public long[] StdFlrID;
        public long[] WallHoleTypeID;
        public long[] GridID;
        public int[] WallHoleHorizPara;
        public int[] WallHoleBottomHOffset;
        public int WallHoleNum;

        public long[][] MdlWallHoleID;
        public long[][] MdlHoleTypeID;
        public long[][] MdlGridID;

        public int[][] MdlWallHoleDis;
        public int[][] MdlWallBottomOff;

        public Point[][] StartBottomLoc;
        public Point[][] EndBottomLoc;
        public Point[][] StartTopLoc;
        public Point[][] EndTopLoc;

        public int[][] SIMIndex;

        /// <summary>
        /// Sizes SIMIndex like MdlWallHoleID. Null rows stay null and consume no numbers, so rows
        /// of lengths 1, null and 2 give [1], null and [2,3]. MdlWallHoleID must be set first.
        /// </summary>
        public void GetSIMIndex()
        {
            int n = 0;
            SIMIndex = new int[MdlWallHoleID.Length][];
            for (int i = 0; i < MdlWallHoleID.Length; i++)
            {
                if (MdlWallHoleID[i] != null)
                {
                    SIMIndex[i] = new int[MdlWallHoleID[i].Length];
                    for (int j = 0; j < MdlWallHoleID[i].Length; j++)
                    {
                        n = n + 1;
                        SIMIndex[i][j] = n;
                    }
                }
            }
        }
    }
}
