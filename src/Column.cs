/*
 * Holds column data in parallel arrays. One-dimensional arrays hold column definitions, and in the
 * jagged arrays row i and element j describe the same column element in every array. GetSIMIndex
 * gives every element a running number. Delete removes one element from all per-element arrays
 * together, so the j positions stay aligned. Delete does not renumber, so GetSIMIndex must run
 * again after deletions if consecutive numbers are needed.
 */
using System.Linq;

namespace TORLAREL
{
    public class Column
    {
        public long[] ColumnID;
        public long[] ColumnNo;
        public long[] StdFlrID;
        public long[] ColumnTypeID;
        public long[] ColumnLocNodeID;
        public int[] EccX;
        public int[] EccY;
        public double[] Rotation;
        public int[] ButtomZOff;
        public long[] ColCapID;
        public string[] Cut_Col;
        public string[] Cut_Cap;
        public string[] Cut_Slab;
        public int ColumnNum;

        /// <summary>
        /// Row i of this array sets the shape that GetSIMIndex copies and that Delete expects every
        /// other per-element row to share.
        /// </summary>
        public long[][] MdlColumnID;
        public long[][] MdlColumnTypeID;
        public int[][] SIMTypeIndex;
        public long[][] MdlBottomNodeID;
        public long[][] MdlTopNodeID;
        public int[][] SIMBottomIndex;
        public int[][] SIMTopIndex;
        public int[][] MdlIsBrace;

        public Point[][] MdlBottomLoc;
        public Point[][] MdlTopLoc;
        public double[][] MdlRot;
        public int[][] MdlEccX;
        public int[][] MdlEccY;
        public int[][] MdllBottomZoff;
        public int[][] MdlMaterialType;
        public int[][] MdlFy;
        public int[][] MdlFyv;
        public int[][] MdlMdlRcc;
        public int[][] MdlCapTypeID;
        /// <summary>
        /// Three levels deep, so Delete removes the whole inner array at position j of row i.
        /// </summary>
        public int[][][] MdlIfregionSee;
        public double[][] MdlUc;
        public double[][] MdlUcMax;
        public int[][] MdlAsc; 
        public int[][] MdlAsx;
        public int[][] MdlAsy;
        public int[][] MdlAsv;
        public int[][] MdlAsv0;
        public int[][] MdlAsvj;
        public double[][] MdlAsRatio;
        public double[][] MdlAsvRatio;
        public double[][] MdlAsvjRatio;
        public int[][] MdlZuStrType;
        public double[][] Mdlv;
        public int[][] MdlSeismisGrade;
        public int[][] MdlColumnLocInfo;

        /// <summary>
        /// One value per row rather than per element; Delete leaves it unchanged.
        /// </summary>
        public int[] MdlBraceNum;
        public int[][] MdlIsStartHinge;
        public int[][] MdlIsEndHinge;
        public int[][] MdlIsSupBeam;
        public int[][] MdlProtectiveLayerThick;

        public int OriginNum;
        public long[][] ProMdlColumnID;
        public int[][] ProMdlColumnNodeID;
        public int[][] ProMdlColumnIndex;

        

        /// <summary>
        /// Running numbers from 1 over all elements. Rows are null where MdlColumnID rows were null
        /// when GetSIMIndex ran.
        /// </summary>
        public int[][] SIMIndex;

        /// <summary>
        /// Sizes SIMIndex like MdlColumnID and numbers elements from 1, skipping null rows; rows of
        /// lengths 2 and 2 give [1,2] and [3,4].
        /// </summary>
        public void GetSIMIndex()
        {
            int n = 0;
            SIMIndex = new int[MdlColumnID.Length][];
            for (int i = 0; i < MdlColumnID.Length; i++)
            {
                if (MdlColumnID[i] != null)
                {
                    SIMIndex[i] = new int[MdlColumnID[i].Length];
                    for (int j = 0; j < MdlColumnID[i].Length; j++)
                    {
                        // n is shared across rows, so numbering continues into the next row
                        // instead of restarting at 1.
                        n = n + 1;
                        SIMIndex[i][j] = n;
                    }
                }
            }
        }

        /// <summary>
        /// Removes element j from row i of each per-element array. Each row is copied into a list,
        /// index j is removed, and the row is replaced by a new array one shorter, so the element
        /// that was at j + 1 moves to j. Every array from MdlColumnID to MdlIfregionSee must have a
        /// non-null row i containing index j. Otherwise a NullReferenceException or
        /// ArgumentOutOfRangeException is thrown after the arrays before it have already been
        /// shortened.
        /// </summary>
        public void Delete(int i, int j)
        {
            // Any new per-element array must be added to this sequence too, or its row falls out
            // of step with MdlColumnID after a delete.
            var mdlColumnID = MdlColumnID[i].ToList();
            mdlColumnID.RemoveAt(j);
            // Assigning the new array replaces the row. Any other reference still holding the old
            // row array keeps seeing the removed element.
            MdlColumnID[i] = mdlColumnID.ToArray();

            var mdlColumnTypeID = MdlColumnTypeID[i].ToList();
            mdlColumnTypeID.RemoveAt(j);
            MdlColumnTypeID[i] = mdlColumnTypeID.ToArray();


            var sIMTypeIndex = SIMTypeIndex[i].ToList();
            sIMTypeIndex.RemoveAt(j);
            SIMTypeIndex[i] = sIMTypeIndex.ToArray();

            var mdlBottomNodeID = MdlBottomNodeID[i].ToList();
            mdlBottomNodeID.RemoveAt(j);
            MdlBottomNodeID[i] = mdlBottomNodeID.ToArray();

            var mdlTopNodeID = MdlTopNodeID[i].ToList();
            mdlTopNodeID.RemoveAt(j);
            MdlTopNodeID[i] = mdlTopNodeID.ToArray();


            var sIMBottomIndex = SIMBottomIndex[i].ToList();
            sIMBottomIndex.RemoveAt(j);
            SIMBottomIndex[i] = sIMBottomIndex.ToArray();

            var sIMTopIndex = SIMTopIndex[i].ToList();
            sIMTopIndex.RemoveAt(j);
            SIMTopIndex[i] = sIMTopIndex.ToArray();

            var mdlIsBrace = MdlIsBrace[i].ToList();
            mdlIsBrace.RemoveAt(j);
            MdlIsBrace[i] = mdlIsBrace.ToArray();

            var mdlBottomLoc = MdlBottomLoc[i].ToList();
            mdlBottomLoc.RemoveAt(j);
            MdlBottomLoc[i] = mdlBottomLoc.ToArray();

            var mdlTopLoc = MdlTopLoc[i].ToList();
            mdlTopLoc.RemoveAt(j);
            MdlTopLoc[i] = mdlTopLoc.ToArray();

            var mdlRot = MdlRot[i].ToList();
            mdlRot.RemoveAt(j);
            MdlRot[i] = mdlRot.ToArray();

            var mdlEccX = MdlEccX[i].ToList();
            mdlEccX.RemoveAt(j);
            MdlEccX[i] = mdlEccX.ToArray();

            var mdlEccY = MdlEccY[i].ToList();
            mdlEccY.RemoveAt(j);
            MdlEccY[i] = mdlEccY.ToArray();

            var mdlBottomZoff = MdllBottomZoff[i].ToList();
            mdlBottomZoff.RemoveAt(j);
            MdllBottomZoff[i] = mdlBottomZoff.ToArray();

            var mdlMaterialType = MdlMaterialType[i].ToList();
            mdlMaterialType.RemoveAt(j);
            MdlMaterialType[i] = mdlMaterialType.ToArray();

            var mdlFy = MdlFy[i].ToList();
            mdlFy.RemoveAt(j);
            MdlFy[i] = mdlFy.ToArray();

            var mdlFyv = MdlFyv[i].ToList();
            mdlFyv.RemoveAt(j);
            MdlFyv[i] = mdlFyv.ToArray();

            var mdlMdlRcc = MdlMdlRcc[i].ToList();
            mdlMdlRcc.RemoveAt(j);
            MdlMdlRcc[i] = mdlMdlRcc.ToArray();

            var mdlUc = MdlUc[i].ToList();
            mdlUc.RemoveAt(j);
            MdlUc[i] = mdlUc.ToArray();

            var mdlUcMax = MdlUcMax[i].ToList();
            mdlUcMax.RemoveAt(j);
            MdlUcMax[i] = mdlUcMax.ToArray();

            var mdlAsc = MdlAsc[i].ToList();
            mdlAsc.RemoveAt(j);
            MdlAsc[i] = mdlAsc.ToArray();

            var mdlAsx = MdlAsx[i].ToList();
            mdlAsx.RemoveAt(j);
            MdlAsx[i] = mdlAsx.ToArray();

            var mdlAsy = MdlAsy[i].ToList();
            mdlAsy.RemoveAt(j);
            MdlAsy[i] = mdlAsy.ToArray();

            var mdlAsv = MdlAsv[i].ToList();
            mdlAsv.RemoveAt(j);
            MdlAsv[i] = mdlAsv.ToArray();

            var mdlAsv0 = MdlAsv0[i].ToList();
            mdlAsv0.RemoveAt(j);
            MdlAsv0[i] = mdlAsv0.ToArray();

            var mdlAsvj = MdlAsvj[i].ToList();
            mdlAsvj.RemoveAt(j);
            MdlAsvj[i] = mdlAsvj.ToArray();

            var mdlAsRatio = MdlAsRatio[i].ToList();
            mdlAsRatio.RemoveAt(j);
            MdlAsRatio[i] = mdlAsRatio.ToArray();

            var mdlAsvRatio = MdlAsvRatio[i].ToList();
            mdlAsvRatio.RemoveAt(j);
            MdlAsvRatio[i] = mdlAsvRatio.ToArray();

            var mdlAsvjRatio = MdlAsvjRatio[i].ToList();
            mdlAsvjRatio.RemoveAt(j);
            MdlAsvjRatio[i] = mdlAsvjRatio.ToArray();

            var mdlZuStrType = MdlZuStrType[i].ToList();
            mdlZuStrType.RemoveAt(j);
            MdlZuStrType[i] = mdlZuStrType.ToArray();

            var mdlv = Mdlv[i].ToList();
            mdlv.RemoveAt(j);
            Mdlv[i] = mdlv.ToArray();

            var mdlSeismisGrade = MdlSeismisGrade[i].ToList();
            mdlSeismisGrade.RemoveAt(j);
            MdlSeismisGrade[i] = mdlSeismisGrade.ToArray();

            var mdlColumnLocInfo = MdlColumnLocInfo[i].ToList();
            mdlColumnLocInfo.RemoveAt(j);
            MdlColumnLocInfo[i] = mdlColumnLocInfo.ToArray();

            var mdlIsStartHinge = MdlIsStartHinge[i].ToList();
            mdlIsStartHinge.RemoveAt(j);
            MdlIsStartHinge[i] = mdlIsStartHinge.ToArray();

            var mdlIsEndHinge = MdlIsEndHinge[i].ToList();
            mdlIsEndHinge.RemoveAt(j);
            MdlIsEndHinge[i] = mdlIsEndHinge.ToArray();

            var mdlIsSupBeam = MdlIsSupBeam[i].ToList();
            mdlIsSupBeam.RemoveAt(j);
            MdlIsSupBeam[i] = mdlIsSupBeam.ToArray();

            var mdlProtectiveLayerThick = MdlProtectiveLayerThick[i].ToList();
            mdlProtectiveLayerThick.RemoveAt(j);
            MdlProtectiveLayerThick[i] = mdlProtectiveLayerThick.ToArray();

            var mdlCapTypeID = MdlCapTypeID[i].ToList();
            mdlCapTypeID.RemoveAt(j);
            MdlCapTypeID[i] = mdlCapTypeID.ToArray();

            var mdlIfregionSee = MdlIfregionSee[i].ToList();
            mdlIfregionSee.RemoveAt(j);
            MdlIfregionSee[i] = mdlIfregionSee.ToArray();

            // The Pro arrays are optional: each is shortened only when the array and its row i
            // both exist, so columns without them can still be deleted.
            if (ProMdlColumnID != null && ProMdlColumnID[i] != null)
            {
                var proMdlColumnID = ProMdlColumnID[i].ToList();
                proMdlColumnID.RemoveAt(j);
                ProMdlColumnID[i] = proMdlColumnID.ToArray();
            }

            if (ProMdlColumnIndex != null && ProMdlColumnIndex[i] != null)
            {
                var proMdlColumnIndex = ProMdlColumnIndex[i].ToList();
                proMdlColumnIndex.RemoveAt(j);
                ProMdlColumnIndex[i] = proMdlColumnIndex.ToArray();
            }

            if (ProMdlColumnNodeID != null && ProMdlColumnNodeID[i] != null)
            {
                var proMdlColumnNodeID = ProMdlColumnNodeID[i].ToList();
                proMdlColumnNodeID.RemoveAt(j);
                ProMdlColumnNodeID[i] = proMdlColumnNodeID.ToArray();
            }

            // The remaining SIMIndex values are not renumbered, so deleting j = 1 from [5,6,7]
            // leaves [5,7] until GetSIMIndex runs again.
            if (SIMIndex != null && SIMIndex[i] != null)
            {
                var iMIndex = SIMIndex[i].ToList();
                iMIndex.RemoveAt(j);
                SIMIndex[i] = iMIndex.ToArray();
            }
        }
    }
}
