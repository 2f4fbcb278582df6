/*
 * Holds beam data in parallel arrays. The one-dimensional arrays share one index per beam entry,
 * and the jagged Mdl arrays are read with a row index i and an element index j. Callers fill
 * MdlBeamID, MdlBeamStartLoc and MdlBeamEndLoc. GetMdlBeamLength then derives each element's
 * vector and length, and GetSIMIndex gives every element a running number. After rows change,
 * updateSIMIndex renumbers the existing SIMIndex rows in place.
 */
namespace TORLAREL
{
    public class Beam
    {
        public long[] BeamID;
        public int[] BeamNo;
        public long[] StdFlrID;
        public long[] BeamTypeID;
        public long[] GridID;
        public int[] Ecc;
        public int[] StartZOffset;
        public int[] EndZOffset;
        public double[] Rotation;
        public int BeamNum;

        public long[][] MdlBeamID;
        public int[][] ToProMdlIDIndex;
        public long[][] MdlBeamTypeID;
        public double[][] MdlBeamMaxAsm;
        public int[][] SIMTypeIndex;
        public long[][] MdlGridID;
        public long[][] MdlBeamStartID;
        public long[][] MdlBeamEndID;
        public int[][] SIMStartIndex;
        public int[][] SIMEndIndex;
        public int[][] MdlBeamEcc;

        public Point[][] MdlBeamStartLoc;
        public Point[][] MdlBeamEndLoc;

        public Point[][] MdlBeamVec;
        public double[][] MdlBeamRot;
        public int[][] MdlIsArc;
        public double[][] MdlRise;
        public long[][] MdlDeleteID;

        public int[][] MdlFy;
        public int[][] MdlFyv;
        public int[][] MdlMdlRcc;

        public long[][] ProMdlBeamID;
        public int[][] ProMdlBeamIndex;

        public double[][][] MdlBeamDLVForce;
        public double[][][] MdlBeamDLMoment;
        public double[][][] MdlBeamLLVForce;
        public double[][][] MdlBeamLLMoment;
        public double[][][] MdlBeamAsTop;
        public double[][][] MdlBeamAsBtm;
        public double[][][] MdlBeamAsv;

        public double[][][] MdlBeamAst1;

        public double[][][] MdlBeamAstt;

        public double[][][] MdlBeamAsttc;

        public double[][][] MdlBeamFrcAst;
        public double[][][] MdlBeamFrcAsb;
        public double[][][] MdlBeamFrcAsv;
        public double[][][] MdlBeamTopRatio;
        public double[][][] MdlBeamBottomRatio;
        public int[][] MdlSeismisGrade;
        public int[][] MdlMaterailType;
        public int[][] MdlRcc;
        public int[][] Fy;
        public int[][] Fyv;
        public int[][] MdlIsStartHinge;
        public int[][] MdlIsEndHinge;
        public int[][] MdlIsCoupingBeam;
        public int[][] MdlProtectiveLayerThick;
        public int[][] MdlIsWallBeam;
        public double[][] MdlBeamLength;
        public Point[][] ProBeamVec;
        public double[][] ProBeamLength;
        public int[] MdlWallBeamNum;
        public long[][] ProWallBeamID;

        /// <summary>
        /// Running numbers from 1 over all elements, row by row. A row is null where the matching
        /// MdlBeamID row was null when GetSIMIndex ran.
        /// </summary>
        public int[][] SIMIndex;

        /// <summary>
        /// Sizes SIMIndex like MdlBeamID and numbers elements from 1, continuing across rows; rows
        /// of lengths 2, null and 3 give [1,2], null and [3,4,5]. MdlBeamID must be set first.
        /// </summary>
        public void GetSIMIndex()
        {
            int n = 0;
            SIMIndex = new int[MdlBeamID.Length][];
            for (int i = 0; i < MdlBeamID.Length; i++)
            {
                if (MdlBeamID[i] != null)
                {
                    SIMIndex[i] = new int[MdlBeamID[i].Length];
                    for (int j = 0; j < MdlBeamID[i].Length; j++)
                    {
                        n = n + 1;
                        SIMIndex[i][j] = n;
                    }
                }
            }
        }

        /// <summary>
        /// Wherever MdlBeamID[i] is non-null, MdlBeamStartLoc[i] and MdlBeamEndLoc[i] must be
        /// non-null and at least as long. Null MdlBeamID rows leave the matching length and vector
        /// rows null.
        /// </summary>
        public void GetMdlBeamLength()
        {
            MdlBeamLength = new double[MdlBeamID.Length][];
            MdlBeamVec = new Point[MdlBeamID.Length][];
            for (int i = 0; i < MdlBeamID.Length; i++)
            {
                if (MdlBeamID[i] != null)
                {
                    MdlBeamLength[i] = new double[MdlBeamID[i].Length];
                    MdlBeamVec[i] = new Point[MdlBeamID[i].Length];
                    for (int j = 0; j < MdlBeamID[i].Length; j++)
                    {
                        // The vector runs from start to end, so its direction follows the
                        // element's start and end order; its Length becomes the element length.
                        MdlBeamVec[i][j] = MdlBeamEndLoc[i][j] - MdlBeamStartLoc[i][j];
                        MdlBeamLength[i][j] = MdlBeamVec[i][j].Length;
                    }
                }
            }
        }

        /// <summary>
        /// Unlike GetSIMIndex, this keeps the current SIMIndex rows and their lengths, so each row
        /// must already match its MdlBeamID row; a row [1,3] left after a removal becomes [1,2].
        /// </summary>
        public void updateSIMIndex()
        {
            // Nothing is renumbered before GetSIMIndex has allocated the rows.
            if (SIMIndex == null)
            {
                return;
            }
            int n = 0;
            for (int i = 0; i < SIMIndex.Length; i++)
            {
                if (SIMIndex[i] != null)
                {
                    for (int j = 0; j < SIMIndex[i].Length; j++)
                    {
                        n = n + 1;
                        SIMIndex[i][j] = n;
                    }
                }
            }
        }
    }
}
