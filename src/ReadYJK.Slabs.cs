/*
 * Reads slab-related tables from a SQLite model database into parallel arrays held on YJKSubBeam,
 * YJKPlate, YJKPlateType and YJKCantiPlateType, sizing each set of arrays from a count returned by
 * sqlHelper and then copying row columns by position. ReadPretblSlab does the most work. It fills
 * the flat slab list and calls GetDefaultThick. Then, for each model floor, it reads pretblMdlSlab
 * twice: once to choose an elevation base, and once to map each slab's boundary grids to point
 * IDs, settle vertex elevations against beams and nodes, and assign thickness type indexes. It
 * reads YJKMdlFloor, YJKStdFloor, YJKGrid, YJKBeam and YJKNode arrays for every model floor, so
 * those must be populated before it runs.
 */
using System;
using System.Linq;
using System.Data.SQLite;
using System.Windows;
using System.Collections.Generic;

namespace TORLAREL {
    public partial class ReadYJK
    {
        /// <summary>
        /// Loads all secondary beams into the parallel YJKSubBeam arrays, which all have
        /// length SubBeamNum. Column order in the query result must match the order of assignment
        /// below.
        /// </summary>
        public void ReadPretblSubBeam()
        {
            // The row count sizes every array below. The reader for the same SQL is opened
            // separately, so the count and the rows must agree for all slots to be filled.
            int SubBeamNum = sqlHelper.QueryInt(SubBeamSql);
            using SQLiteDataReader MySQLiteDataReader1 = sqlHelper.RunPrefixedQuery(SubBeamSql);
            // All twelve arrays are replaced, not resized, so any earlier sub-beam data is dropped
            // on each call.
            YJKSubBeam.SubBeamNum = SubBeamNum;
            YJKSubBeam.SubBeamID = new long[SubBeamNum];
            YJKSubBeam.SubBeamNo = new int[SubBeamNum];
            YJKSubBeam.StdFlrID = new long[SubBeamNum];
            YJKSubBeam.BeamTypeID = new long[SubBeamNum];
            YJKSubBeam.StartPX = new double[SubBeamNum];
            YJKSubBeam.StartPY = new double[SubBeamNum];
            YJKSubBeam.StartPZ = new double[SubBeamNum];
            YJKSubBeam.EndPX = new double[SubBeamNum];
            YJKSubBeam.EndPY = new double[SubBeamNum];
            YJKSubBeam.EndPZ = new double[SubBeamNum];
            YJKSubBeam.StartGridID = new long[SubBeamNum];
            YJKSubBeam.EndGridID = new long[SubBeamNum];
            // The loop stops at whichever comes first, the end of the reader or SubBeamNum rows.
            // If the reader has fewer rows, the trailing slots keep their default zeros.
            for (int i = 0; MySQLiteDataReader1.Read() && i < SubBeamNum; ++i)
            {
                int j = 0;
                // Each cell goes through ToString and then Convert, so an empty or non-numeric
                // cell throws a FormatException and aborts the whole load. j walks the columns in
                // step with the assignment order.
                YJKSubBeam.SubBeamID[i] = Convert.ToInt32(MySQLiteDataReader1[j].ToString());
                ++j;
                YJKSubBeam.SubBeamNo[i] = Convert.ToInt32(MySQLiteDataReader1[j].ToString());
                ++j;
                YJKSubBeam.StdFlrID[i] = Convert.ToInt32(MySQLiteDataReader1[j].ToString());
                ++j;
                YJKSubBeam.BeamTypeID[i] = Convert.ToInt32(MySQLiteDataReader1[j].ToString());
                ++j;
                // Coordinates are parsed as doubles with the current culture, so the decimal
                // separator in the stored text must match it.
                YJKSubBeam.StartPX[i] = Convert.ToDouble(MySQLiteDataReader1[j].ToString());
                ++j;
                YJKSubBeam.StartPY[i] = Convert.ToDouble(MySQLiteDataReader1[j].ToString());
                ++j;
                YJKSubBeam.StartPZ[i] = Convert.ToDouble(MySQLiteDataReader1[j].ToString());
                ++j;
                YJKSubBeam.EndPX[i] = Convert.ToDouble(MySQLiteDataReader1[j].ToString());
                ++j;
                YJKSubBeam.EndPY[i] = Convert.ToDouble(MySQLiteDataReader1[j].ToString());
                ++j;
                YJKSubBeam.EndPZ[i] = Convert.ToDouble(MySQLiteDataReader1[j].ToString());
                ++j;
                // The grid IDs are the last two columns read. Any extra columns in the query are
                // ignored.
                YJKSubBeam.StartGridID[i] = Convert.ToInt32(MySQLiteDataReader1[j].ToString());
                ++j;
                YJKSubBeam.EndGridID[i] = Convert.ToInt32(MySQLiteDataReader1[j].ToString());
                ++j;
            }
            MySQLiteDataReader1.Close();
        }

        /// <summary>
        /// Fills the flat slab arrays from SlabSql, then builds per-model-floor jagged arrays from
        /// pretblMdlSlab. Each floor's inner arrays are indexed by the row order of its query. It
        /// reuses one reader variable, closing it before each new query.
        /// </summary>
        public void ReadPretblSlab()
        {
            int SlabNum = sqlHelper.QueryInt(SlabSql);
            // This reader is not declared with using because the variable is reassigned to new
            // queries inside the floor loop. It is closed before each reassignment and again at
            // the end.
            SQLiteDataReader MySQLiteDataReader1 = sqlHelper.RunPrefixedQuery(SlabSql);
            YJKPlate.PlateNum = SlabNum;
            YJKPlate.PlateID = new long[SlabNum];
            YJKPlate.PlateNo = new int[SlabNum];
            YJKPlate.StdFlrID = new long[SlabNum];
            YJKPlate.GridsID = new string[SlabNum];
            YJKPlate.VertexX = new string[SlabNum];
            YJKPlate.VertexY = new string[SlabNum];
            YJKPlate.VertexZ = new string[SlabNum];
            YJKPlate.RoomIsHole = new int[SlabNum];
            YJKPlate.Thickness = new int[SlabNum];
            YJKPlate.ConnectionCode = new int[SlabNum];
            YJKPlate.DeadLoad = new double[SlabNum];
            YJKPlate.LiveLoad = new double[SlabNum];
            YJKPlate.TransWay = new int[SlabNum];
            YJKPlate.Ang1 = new double[SlabNum];
            YJKPlate.Ang2 = new double[SlabNum];
            YJKPlate.NotSupportEdgeNum = new int[SlabNum];
            YJKPlate.NotSupportEdgeId = new string[SlabNum];
            YJKPlate.ShapeIndex = new int[SlabNum];
            YJKPlate.PlateCenterX = new double[SlabNum];
            YJKPlate.PlateCenterY = new double[SlabNum];
            YJKPlate.HollowSlabeID = new long[SlabNum];
            // The outer jagged arrays have one slot per model floor. An inner array is allocated
            // only for floors whose pretblMdlSlab count is non-zero, so floors without slabs keep
            // null entries.
            YJKPlate.MdlPlateID = new long[YJKMdlFloor.FloorNum][];
            YJKPlate.MdlGridIDArr = new long[YJKMdlFloor.FloorNum][][];
            YJKPlate.MdlLocArr = new Point[YJKMdlFloor.FloorNum][][];
            YJKPlate.MdlIsRoomHole = new int[YJKMdlFloor.FloorNum][];
            YJKPlate.MdlThick = new int[YJKMdlFloor.FloorNum][];
            YJKPlate.SIMThickIndex = new int[YJKMdlFloor.FloorNum][];
            YJKPlate.MdlMdlRcc = new int[YJKMdlFloor.FloorNum][];
            YJKPlate.MdlPointIDArr = new long[YJKMdlFloor.FloorNum][][];
            YJKPlate.SIMIndexArr = new int[YJKMdlFloor.FloorNum][][];
            YJKPlate.MdlRebarX = new int[YJKMdlFloor.FloorNum][];
            YJKPlate.MdlRebarY = new int[YJKMdlFloor.FloorNum][];
            YJKPlate.MdlRebarAngle = new double[YJKMdlFloor.FloorNum][];
            // The same bounded read as for sub beams applies: rows beyond SlabNum are ignored, and
            // missing rows leave zero or null entries.
            for (int i = 0; MySQLiteDataReader1.Read() && i < SlabNum; ++i)
            {
                int j = 0;
                YJKPlate.PlateID[i] = Convert.ToInt32(MySQLiteDataReader1[j].ToString());
                ++j;
                YJKPlate.PlateNo[i] = Convert.ToInt32(MySQLiteDataReader1[j].ToString());
                ++j;
                YJKPlate.StdFlrID[i] = Convert.ToInt32(MySQLiteDataReader1[j].ToString());
                ++j;
                // Grid IDs and vertex coordinates are kept here as raw strings. The model-floor
                // section below splits its own copies from pretblMdlSlab rather than these.
                YJKPlate.GridsID[i] = MySQLiteDataReader1[j].ToString();
                ++j;
                YJKPlate.VertexX[i] = MySQLiteDataReader1[j].ToString();
                ++j;
                YJKPlate.VertexY[i] = MySQLiteDataReader1[j].ToString();
                ++j;
                YJKPlate.VertexZ[i] = MySQLiteDataReader1[j].ToString();
                ++j;
                //预制板的全空房间
                YJKPlate.RoomIsHole[i] = Convert.ToInt32(MySQLiteDataReader1[j].ToString());
                ++j;
                YJKPlate.Thickness[i] = Convert.ToInt32(MySQLiteDataReader1[j].ToString());
                ++j;
                YJKPlate.ConnectionCode[i] = Convert.ToInt32(MySQLiteDataReader1[j].ToString());
                ++j;
                YJKPlate.DeadLoad[i] = Convert.ToDouble(MySQLiteDataReader1[j].ToString());
                ++j;
                YJKPlate.LiveLoad[i] = Convert.ToDouble(MySQLiteDataReader1[j].ToString());
                ++j;
                YJKPlate.TransWay[i] = Convert.ToInt32(MySQLiteDataReader1[j].ToString());
                ++j;
                YJKPlate.Ang1[i] = Convert.ToDouble(MySQLiteDataReader1[j].ToString());
                ++j;
                YJKPlate.Ang2[i] = Convert.ToDouble(MySQLiteDataReader1[j].ToString());
                ++j;
                YJKPlate.NotSupportEdgeNum[i] = Convert.ToInt32(MySQLiteDataReader1[j].ToString());
                ++j;
                YJKPlate.NotSupportEdgeId[i] = MySQLiteDataReader1[j].ToString();
                ++j;
                YJKPlate.ShapeIndex[i] = Convert.ToInt32(MySQLiteDataReader1[j].ToString());
                ++j;
                YJKPlate.PlateCenterX[i] = Convert.ToDouble(MySQLiteDataReader1[j].ToString());
                ++j;
                YJKPlate.PlateCenterY[i] = Convert.ToDouble(MySQLiteDataReader1[j].ToString());
                ++j;
                YJKPlate.HollowSlabeID[i] = Convert.ToInt32(MySQLiteDataReader1[j].ToString());
                ++j;
            }
            // GetArr runs on the freshly filled flat arrays before GetDefaultThick changes any
            // Thickness values.
            YJKPlate.GetArr();
            // Thickness values of 999 or more are replaced here, before the per-floor pass, which
            // applies its own default to MdlThick.
            GetDefaultThick();
            // The thickness type table restarts empty. The first model slab that passes the
            // vertex-count check below seeds it.
            YJKPlateType.PlateTypeNum = 0;
            for (int floorIndex = 0; floorIndex < YJKMdlFloor.FloorNum; floorIndex++)
            {
                // The count for this model floor is taken by its standard floor ID, so two model
                // floors sharing a standard floor read the same slab rows.
                string MdlSlabCmd = "select Count(*) from pretblMdlSlab where StdFlrID=" + YJKMdlFloor.StdFloorID[floorIndex].ToString();
                // On the first iteration this closes the flat slab reader. On later iterations it
                // closes the reader left open by the previous floor's second pass.
                MySQLiteDataReader1.Close();
                MySQLiteDataReader1 = sqlHelper.RunQuery(MdlSlabCmd);
                MySQLiteDataReader1.Read();
                int Rows = Convert.ToInt32(MySQLiteDataReader1[0].ToString());
                if (Rows != 0)
                {
                    // Every per-slab array for this floor is sized to Rows, the count just read.
                    YJKPlate.MdlPlateID[floorIndex] = new long[Rows];
                    YJKPlate.MdlGridIDArr[floorIndex] = new long[Rows][];
                    YJKPlate.MdlLocArr[floorIndex] = new Point[Rows][];
                    YJKPlate.MdlIsRoomHole[floorIndex] = new int[Rows];
                    YJKPlate.MdlThick[floorIndex] = new int[Rows];
                    YJKPlate.MdlMdlRcc[floorIndex] = new int[Rows];
                    YJKPlate.SIMThickIndex[floorIndex] = new int[Rows];
                    YJKPlate.MdlPointIDArr[floorIndex] = new long[Rows][];
                    YJKPlate.SIMIndexArr[floorIndex] = new int[Rows][];
                    YJKPlate.MdlRebarX[floorIndex] = new int[Rows];
                    YJKPlate.MdlRebarY[floorIndex] = new int[Rows];
                    YJKPlate.MdlRebarAngle[floorIndex] = new double[Rows];

                    // The same filter now selects full rows. Both passes below re-run this exact
                    // command and rely on the same row order.
                    MdlSlabCmd = "select * from pretblMdlSlab where StdFlrID=" + YJKMdlFloor.StdFloorID[floorIndex].ToString();

                    MySQLiteDataReader1.Close();
                    MySQLiteDataReader1 = sqlHelper.RunQuery(MdlSlabCmd);
                    // CheckNum becomes 1 only when the average stored vertex z for the whole floor
                    // exceeds 1750. It then picks LevelB alone, instead of LevelB plus Height, as
                    // the base for vertex elevations.
                    int CheckNum = 0;
                    double MdlSumZ = 0;
                    int CheckMdlPointNum = 0;



                    // This first pass only gathers z values. The grid and X/Y arrays are split but
                    // not used, and MdlPlateID is written again identically in the second pass.
                    for (int i = 0; i < Rows; ++i)
                    {
                        int j = 0;
                        MySQLiteDataReader1.Read();
                        // Slab IDs are packed as ID * 1000 + floorIndex, so the same slab ID on
                        // different floors stays distinct while floorIndex is below 1000. Example:
                        // ID 57 on floor 2 gives 57002.
                        YJKPlate.MdlPlateID[floorIndex][i] = Convert.ToInt64(MySQLiteDataReader1[j].ToString()) * 1000 + floorIndex;
                        ++j;
                        ++j;
                        ++j;
                        // The column index skips columns 1 and 2, so grid IDs come from column 3
                        // and X, Y, Z from columns 4 to 6. The separators flatten text such as
                        // "(12,13):14#" into ["12","13","14"].
                        string[] GridIDArr = MySQLiteDataReader1[j].ToString().Split(new[] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);
                        ++j;
                        string[] XArr = MySQLiteDataReader1[j].ToString().Split(new[] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);
                        ++j;
                        string[] YArr = MySQLiteDataReader1[j].ToString().Split(new[] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);
                        ++j;
                        string[] ZArr = MySQLiteDataReader1[j].ToString().Split(new[] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);
                        ++j;
                        for (int k = 0; k < ZArr.Length; ++k)
                        {
                            try
                            {
                                // Tokens that do not parse as numbers are skipped by the empty
                                // catch and are left out of both the sum and the count.
                                MdlSumZ += Convert.ToDouble(ZArr[k]);
                                ++CheckMdlPointNum;
                            }
                            catch { }
                        }
                    }
                    // If no z token parsed, the division is 0 / 0, which gives NaN. The comparison
                    // is then false, so CheckNum stays 0 and the LevelB + Height base is used.
                    if ((MdlSumZ / CheckMdlPointNum) > 1750)
                    {
                        ++CheckNum;
                    }



                    // The first pass consumed the rows, so the same query is run again to read
                    // them from the start.
                    MySQLiteDataReader1.Close();
                    MySQLiteDataReader1 = sqlHelper.RunQuery(MdlSlabCmd);

                    // DefThickFlag stays 0 when no standard floor matches. In that case a stored
                    // thickness of 999 or more becomes 0 further down.
                    int DefThickFlag = 0;

                    // Matching the standard floor also sets every slab's MdlMdlRcc on this model
                    // floor to that floor's concrete grade. No per-slab value is read from the
                    // table.
                    for (int j = 0; j < YJKStdFloor.FloorID.Length; ++j)
                    {
                        if (YJKStdFloor.FloorID[j] == YJKMdlFloor.StdFloorID[floorIndex])
                        {
                            DefThickFlag = YJKStdFloor.SingleStdFloor[j].FloorThick;
                            if (YJKPlate.MdlMdlRcc[floorIndex] != null)
                            {
                                for (int k = 0; k < YJKPlate.MdlMdlRcc[floorIndex].Length; ++k)
                                {
                                    YJKPlate.MdlMdlRcc[floorIndex][k] = YJKStdFloor.SingleStdFloor[j].FloorConcGrade;
                                }
                            }
                        }


                    }






                    // The second pass does the real work for each slab row, in this order:
                    // grid-to-point mapping, vertex elevations, flattening of near-level vertices,
                    // then hole flag, thickness and thickness type.
                    for (int i = 0; i < Rows; ++i)
                    {
                        int j = 0;
                        MySQLiteDataReader1.Read();
                        YJKPlate.MdlPlateID[floorIndex][i] = Convert.ToInt64(MySQLiteDataReader1[j].ToString()) * 1000 + floorIndex;
                        ++j;
                        ++j;
                        ++j;
                        string[] GridIDArr = MySQLiteDataReader1[j].ToString().Split(new[] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);
                        ++j;
                        string[] XArr = MySQLiteDataReader1[j].ToString().Split(new[] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);
                        ++j;
                        string[] YArr = MySQLiteDataReader1[j].ToString().Split(new[] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);
                        ++j;
                        string[] ZArr = MySQLiteDataReader1[j].ToString().Split(new[] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);
                        ++j;


                        // When the Z column holds nothing, X, Y and Z are all pointed at one
                        // shared array of the marker string, one entry per grid. The marker is
                        // detected below to skip geometry matching.
                        if (ZArr == null || ZArr.Length == 0)
                        {
                            ZArr = YArr = XArr = new string[GridIDArr.Length];
                            for (int n = 0; n < XArr.Length; ++n){ XArr[n] = YArr[n] = ZArr[n] = (1111.1).ToString(); }
                        }









                        // MdlPointIDArr has one slot per grid. In a closed boundary each grid adds
                        // one new point, so the slot count matches the number of corners.
                        YJKPlate.MdlGridIDArr[floorIndex][i] = new long[GridIDArr.Length];
                        YJKPlate.MdlPointIDArr[floorIndex][i] = new long[GridIDArr.Length];
                        YJKPlate.SIMIndexArr[floorIndex][i] = new int[GridIDArr.Length];
                        for (int n = 0; n < GridIDArr.Length; ++n)
                        {
                            // Grid IDs use the same packing as slab IDs (ID * 1000 + floorIndex),
                            // so they can be compared directly with YJKGrid.MdlGridID.
                            YJKPlate.MdlGridIDArr[floorIndex][i][n] = Convert.ToInt64(GridIDArr[n]) * 1000 + floorIndex;
                            // A SIMIndexArr entry left at -1 shows that no point was mapped into
                            // that slot.
                            YJKPlate.SIMIndexArr[floorIndex][i][n] = -1;
                        }
                        int ii = 0;
                        // ii is the next free slot in MdlPointIDArr. It can fall behind n when a
                        // grid is not found or adds no new point, and it stops the loop once all
                        // slots are full.
                        for (int n = 0; n < YJKPlate.MdlGridIDArr[floorIndex][i].Length; ++n)
                        {
                            if (ii == YJKPlate.MdlPointIDArr[floorIndex][i].Length) { break; }
                            // Placeholder coordinates: the grid is matched by ID alone and its
                            // start point is written to the next slot without any geometric
                            // check.
                            if (XArr[0] == (1111.1).ToString() && YArr[0] == (1111.1).ToString() && ZArr[0] == (1111.1).ToString())
                            {
                                // With placeholder coordinates, each grid contributes only its
                                // start point, so the boundary order depends on how the grids are
                                // oriented.
                                for (int m = 0; m < YJKGrid.MdlGridID[floorIndex].Length; ++m)
                                {
                                    if (YJKGrid.MdlGridID[floorIndex][m] == YJKPlate.MdlGridIDArr[floorIndex][i][n])
                                    {
                                        YJKPlate.MdlPointIDArr[floorIndex][i][ii] = YJKGrid.MdlStartPointID[floorIndex][m];
                                        YJKPlate.SIMIndexArr[floorIndex][i][ii] = YJKGrid.SIMStartIndex[floorIndex][m];
                                        ++ii;
                                        break;
                                    }
                                }
                                continue;
                            }
                            // The first grid fixes the direction of travel. Its endpoint nearer
                            // the first vertex goes first and the other endpoint second. If
                            // neither endpoint is near it, nothing is written and ii stays 0.
                            if (n == 0)
                            {
                                for (int m = 0; m < YJKGrid.MdlGridID[floorIndex].Length; ++m)
                                {
                                    if (YJKGrid.MdlGridID[floorIndex][m] == YJKPlate.MdlGridIDArr[floorIndex][i][n])
                                    {
                                        Point P = new Point(Convert.ToDouble(XArr[n]), Convert.ToDouble(YArr[n]), Convert.ToDouble(ZArr[n]));

                                        // The stored vertex z is relative, so it is lifted by the
                                        // same base that CheckNum selects for vertex elevations
                                        // below before it is compared with grid locations.
                                        if (CheckNum == 0)
                                        {
                                            P.z = P.z + YJKMdlFloor.LevelB[floorIndex] + YJKMdlFloor.Height[floorIndex];
                                        }
                                        else
                                        {
                                            P.z = P.z + YJKMdlFloor.LevelB[floorIndex];
                                        }
                                        // IsSame is called with 30 as its tolerance argument.
                                        // Start is tried before end, so if both ends qualify the
                                        // start point is placed first.
                                        if (YJKGrid.MdlStartLoc[floorIndex][m].IsSame(P, 30))
                                        {
                                            YJKPlate.MdlPointIDArr[floorIndex][i][ii] = YJKGrid.MdlStartPointID[floorIndex][m];
                                            YJKPlate.SIMIndexArr[floorIndex][i][ii] = YJKGrid.SIMStartIndex[floorIndex][m];
                                            ++ii;
                                            YJKPlate.MdlPointIDArr[floorIndex][i][ii] = YJKGrid.MdlEndPointID[floorIndex][m];
                                            YJKPlate.SIMIndexArr[floorIndex][i][ii] = YJKGrid.SIMEndIndex[floorIndex][m];
                                            ++ii;
                                            break;
                                        }
                                        else if (YJKGrid.MdlEndLoc[floorIndex][m].IsSame(P, 30))
                                        {
                                            YJKPlate.MdlPointIDArr[floorIndex][i][ii] = YJKGrid.MdlEndPointID[floorIndex][m];
                                            YJKPlate.SIMIndexArr[floorIndex][i][ii] = YJKGrid.SIMEndIndex[floorIndex][m];
                                            ++ii;
                                            YJKPlate.MdlPointIDArr[floorIndex][i][ii] = YJKGrid.MdlStartPointID[floorIndex][m];
                                            YJKPlate.SIMIndexArr[floorIndex][i][ii] = YJKGrid.SIMStartIndex[floorIndex][m];
                                            ++ii;
                                            break;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Each later grid adds only points not already listed. Example:
                                // grids A-B, B-C and C-A give A, B after the first grid, then C
                                // from the second grid. The third grid adds nothing because both
                                // of its ends are present.
                                for (int m = 0; m < YJKGrid.MdlGridID[floorIndex].Length; ++m)
                                {
                                    if (YJKGrid.MdlGridID[floorIndex][m] == YJKPlate.MdlGridIDArr[floorIndex][i][n])
                                    {
                                        long id1 = YJKGrid.MdlStartPointID[floorIndex][m], id2 = YJKGrid.MdlEndPointID[floorIndex][m];
                                        int startCount = 0, endCount = 0;
                                        // Only the slots filled so far, up to ii, are searched for
                                        // the grid's two point IDs.
                                        for (int mm = 0; mm < ii; ++mm)
                                        {
                                            if (YJKPlate.MdlPointIDArr[floorIndex][i][mm] == id1) { ++startCount; }
                                            if (YJKPlate.MdlPointIDArr[floorIndex][i][mm] == id2) { ++endCount; }
                                        }
                                        if (startCount == 0)
                                        {
                                            // The catch absorbs an index overflow when ii already
                                            // equals the slot count. In that case the extra point
                                            // is dropped and ii is not advanced.
                                            try 
                                            { 
                                                YJKPlate.MdlPointIDArr[floorIndex][i][ii] = id1;
                                                YJKPlate.SIMIndexArr[floorIndex][i][ii] = YJKGrid.SIMStartIndex[floorIndex][m];
                                                ++ii; 
                                            } 
                                            catch { }   
                                        }
                                        // If the end point is already listed, the boundary has
                                        // closed back on itself, so this grid adds nothing more.
                                        if (endCount != 0) { break; }
                                        try 
                                        { 
                                            YJKPlate.MdlPointIDArr[floorIndex][i][ii] = id2;
                                            YJKPlate.SIMIndexArr[floorIndex][i][ii] = YJKGrid.SIMEndIndex[floorIndex][m];
                                            ++ii; 
                                        } 
                                        catch { }
                                        
                                        break;
                                    }
                                }
                            }
                        }
                        // The vertex list keeps the stored length, which can differ from the grid
                        // count. That difference decides below whether thickness data is read for
                        // the slab.
                        YJKPlate.MdlLocArr[floorIndex][i] = new Point[XArr.Length];
                        for (int z = 0; z < XArr.Length; ++z)
                        {
                            //顶标高转换，楼板的取值
                            YJKPlate.MdlLocArr[floorIndex][i][z] = new Point(Convert.ToDouble(XArr[z]), Convert.ToDouble(YArr[z]), Convert.ToDouble(ZArr[z]));
                            int sum = 0;
                            double meanZ = 0;
                            // The beam average uses every beam on this floor whose grid is one of
                            // the slab's grids, taking the midpoint z of each beam. Beams sharing
                            // a grid are each counted.
                            if (YJKBeam.MdlBeamStartID[floorIndex] != null)
                            {
                                for (int k = 0; k < YJKBeam.MdlGridID[floorIndex].Length; ++k)
                                {
                                    for (int m = 0; m < YJKPlate.MdlGridIDArr[floorIndex][i].Length; ++m)
                                    {
                                        if (YJKBeam.MdlGridID[floorIndex][k] == YJKPlate.MdlGridIDArr[floorIndex][i][m])
                                        {
                                            meanZ += (YJKBeam.MdlBeamStartLoc[floorIndex][k].z + YJKBeam.MdlBeamEndLoc[floorIndex][k].z) / 2;
                                            ++sum;
                                        }
                                    }
                                }
                            }

                            // With beams present, the candidate base nearer the beam average wins.
                            // Example: relative z 0, LevelB 3000 and Height 3000 give 6000 or
                            // 3000. A beam average of 5950 picks 6000.
                            if (sum != 0)
                            {
                                meanZ = meanZ / sum;
                                double meanZ_1 = YJKPlate.MdlLocArr[floorIndex][i][z].z + YJKMdlFloor.LevelB[floorIndex] + YJKMdlFloor.Height[floorIndex];
                                double meanZ_2 = YJKPlate.MdlLocArr[floorIndex][i][z].z + YJKMdlFloor.LevelB[floorIndex];
                                if (Math.Abs(meanZ - meanZ_1) < Math.Abs(meanZ - meanZ_2))
                                {
                                    YJKPlate.MdlLocArr[floorIndex][i][z].z = meanZ_1;
                                }
                                else
                                {
                                    YJKPlate.MdlLocArr[floorIndex][i][z].z = meanZ_2;
                                }
                            }
                            else
                            {
                                // Without matching beams, CheckNum alone decides the base, as in
                                // the grid matching above.
                                if (CheckNum == 0)
                                {
                                    YJKPlate.MdlLocArr[floorIndex][i][z].z += YJKMdlFloor.LevelB[floorIndex] + YJKMdlFloor.Height[floorIndex];
                                }
                                else
                                {
                                    YJKPlate.MdlLocArr[floorIndex][i][z].z += YJKMdlFloor.LevelB[floorIndex];
                                }
                            }
                            // The elevation just settled is kept, and only the snapped node's
                            // position replaces the vertex. So snapping changes x and y but never
                            // z.
                            double TempZ = YJKPlate.MdlLocArr[floorIndex][i][z].z;
                            // Nodes are looked up at floorIndex + 1, so YJKNode.MdlNodeLoc must
                            // hold FloorNum + 1 non-null entries. The first node within tolerance
                            // 30 wins.
                            for (int x = 0; x < YJKNode.MdlNodeLoc[floorIndex + 1].Length; ++x)
                            {
                                if (YJKPlate.MdlLocArr[floorIndex][i][z].IsSame(YJKNode.MdlNodeLoc[floorIndex + 1][x], 30))
                                {
                                    YJKPlate.MdlLocArr[floorIndex][i][z] = new Point(YJKNode.MdlNodeLoc[floorIndex + 1][x]);
                                    YJKPlate.MdlLocArr[floorIndex][i][z].z = TempZ;
                                    break;
                                }
                            }

                        }
                        //标高不同
                        int zCount = 0;
                        // zCount counts boundary edges, including the closing edge from the last
                        // vertex to the first, whose ends differ in z by more than 0.001. maxDif
                        // is the largest such difference.
                        double maxDif = 0;
                        for (int m = 0; m < YJKPlate.MdlLocArr[floorIndex][i].Length; ++m)
                        {
                            int newM = (m + 1) % YJKPlate.MdlLocArr[floorIndex][i].Length;
                            if (Math.Abs(YJKPlate.MdlLocArr[floorIndex][i][m].z - YJKPlate.MdlLocArr[floorIndex][i][newM].z) > 0.001)
                            {
                                ++zCount;
                                maxDif = Math.Max(maxDif, Math.Abs(YJKPlate.MdlLocArr[floorIndex][i][m].z - YJKPlate.MdlLocArr[floorIndex][i][newM].z));
                            }
                        }
                        // A gently stepped outline is flattened to its most common z. Example:
                        // 3000, 3000, 3100, 3050 gives zCount 3 and maxDif 100, so all vertices
                        // become 3000. On a tie in count, the higher z wins.
                        if (zCount > 2 && maxDif < 150)
                        {
                            List<double> ZArr1 = new List<double>();
                            List<int> ZNum = new List<int>();
                            // ZArr1 keeps the distinct z values in the order they first appear,
                            // and ZNum keeps how often each occurs, with values within 0.001
                            // treated as the same level.
                            for (int m = 0; m < YJKPlate.MdlLocArr[floorIndex][i].Length; ++m)
                            {
                                int m0 = 0;
                                for (int n = 0; n < ZArr1.Count; ++n)
                                {
                                    if (Math.Abs(YJKPlate.MdlLocArr[floorIndex][i][m].z - ZArr1[n]) < 0.001)
                                    {
                                        ++ZNum[n];
                                        ++m0;
                                        break;
                                    }
                                }
                                if (m0 == 0)
                                {
                                    ZArr1.Add(YJKPlate.MdlLocArr[floorIndex][i][m].z);
                                    ZNum.Add(1);
                                }
                            }
                            int maxIndex = 0;
                            int maxCount = ZNum[0];
                            for (int n = 0; n < ZNum.Count; ++n)
                            {
                                if (maxCount < ZNum[n])
                                {
                                    maxCount = ZNum[n];
                                    maxIndex = n;
                                }
                                else if (maxCount == ZNum[n] && ZArr1[maxIndex] < ZArr1[n])
                                {
                                    maxCount = ZNum[n];
                                    maxIndex = n;
                                }
                            }
                            double newZ = ZArr1[maxIndex];
                            for (int m = 0; m < YJKPlate.MdlLocArr[floorIndex][i].Length; ++m)
                            {
                                YJKPlate.MdlLocArr[floorIndex][i][m].z = newZ;
                            }

                        }
                        //z平面
                        if (zCount == 2 && maxDif < 300)
                        {
                            List<double> ZArr1 = new List<double>();
                            List<int> ZNum = new List<int>();
                            for (int m = 0; m < YJKPlate.MdlLocArr[floorIndex][i].Length; ++m)
                            {
                                int m0 = 0;
                                for (int n = 0; n < ZArr1.Count; ++n)
                                {
                                    if (Math.Abs(YJKPlate.MdlLocArr[floorIndex][i][m].z - ZArr1[n]) < 0.001)
                                    {
                                        ++ZNum[n];
                                        ++m0;
                                        break;
                                    }
                                }
                                if (m0 == 0)
                                {
                                    ZArr1.Add(YJKPlate.MdlLocArr[floorIndex][i][m].z);
                                    ZNum.Add(1);
                                }
                            }
                            // If exactly two levels exist, all vertices take the level that is not
                            // a single vertex. Example: 3200, 3000, 3000, 3000 gives ZNum[0] = 1,
                            // so all become 3000. If the first level occurs more than once, the
                            // first level is kept.
                            if (ZNum.Count == 2)
                            {
                                if (ZNum[0] == 1)
                                {
                                    for (int m = 0; m < YJKPlate.MdlLocArr[floorIndex][i].Length; ++m)
                                    {
                                        YJKPlate.MdlLocArr[floorIndex][i][m].z = ZArr1[1];
                                    }
                                }
                                else
                                {
                                    for (int m = 0; m < YJKPlate.MdlLocArr[floorIndex][i].Length; ++m)
                                    {
                                        YJKPlate.MdlLocArr[floorIndex][i][m].z = ZArr1[0];
                                    }
                                }
                            }
                        }



                        // Hole flag and thickness are read only when grid and vertex counts agree.
                        // Otherwise MdlIsRoomHole, MdlThick and SIMThickIndex keep 0 for this
                        // slab.
                        if (YJKPlate.MdlGridIDArr[floorIndex][i].Length == YJKPlate.MdlLocArr[floorIndex][i].Length)
                        {
                            // j is still 7 from the column walk above, so the hole flag is column
                            // 7 and the thickness is column 8.
                            YJKPlate.MdlIsRoomHole[floorIndex][i] = Convert.ToInt32(MySQLiteDataReader1[j].ToString());
                            ++j;

                            YJKPlate.MdlThick[floorIndex][i] = Convert.ToInt32(MySQLiteDataReader1[j].ToString());
                            ++j;

                            // A stored thickness of 999 or more takes the matched standard floor's
                            // FloorThick, or 0 if no floor matched.
                            if (YJKPlate.MdlThick[floorIndex][i] >= 999)
                            {
                                YJKPlate.MdlThick[floorIndex][i] = DefThickFlag;
                            }



                            // The first slab of floor 0 starts a new one-entry thickness table.
                            // This relies on that slab passing the vertex-count check.
                            if (floorIndex == 0 && i == 0)
                            {
                                YJKPlateType.PlateTypeNum = 1;
                                YJKPlateType.PlateThick = new int[1];
                                YJKPlateType.PlateThick[0] = YJKPlate.MdlThick[floorIndex][i];
                                YJKPlate.SIMThickIndex[floorIndex][i] = YJKPlateType.PlateTypeNum - 1;
                            }
                            else
                            {
                                // TypeNumMaxBak fixes the loop bound before any append, so a newly
                                // added type is not compared again within the same slab.
                                int TypeNumMaxBak = YJKPlateType.PlateTypeNum;
                                if (TypeNumMaxBak == 0)
                                {
                                    ++YJKPlateType.PlateTypeNum;
                                    Array.Resize(ref YJKPlateType.PlateThick, YJKPlateType.PlateTypeNum);
                                    YJKPlateType.PlateThick[YJKPlateType.PlateTypeNum - 1] = YJKPlate.MdlThick[floorIndex][i];
                                    YJKPlate.SIMThickIndex[floorIndex][i] = YJKPlateType.PlateTypeNum - 1;
                                }
                                // An existing equal thickness reuses its index. Otherwise a new
                                // type is appended on reaching the last entry. Example: table
                                // {120} and thickness 150 give {120, 150} with index 1.
                                for (int j1 = 0; j1 < TypeNumMaxBak; ++j1)
                                {
                                    if (YJKPlate.MdlThick[floorIndex][i] == YJKPlateType.PlateThick[j1])
                                    {
                                        YJKPlate.SIMThickIndex[floorIndex][i] = j1;
                                        break;
                                    }
                                    else
                                    {
                                        if (j1 == YJKPlateType.PlateTypeNum - 1)
                                        {
                                            ++YJKPlateType.PlateTypeNum;
                                            Array.Resize(ref YJKPlateType.PlateThick, YJKPlateType.PlateTypeNum);
                                            YJKPlateType.PlateThick[YJKPlateType.PlateTypeNum - 1] = YJKPlate.MdlThick[floorIndex][i];
                                            YJKPlate.SIMThickIndex[floorIndex][i] = YJKPlateType.PlateTypeNum - 1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Only the last reader opened in the floor loop, or the flat slab reader if FloorNum
            // is 0, is still open here.
            MySQLiteDataReader1.Close();
        }

        /// <summary>
        /// Works on the flat Thickness array filled by ReadPretblSlab and uses YJKStdFloor, so both
        /// must be loaded first. MdlThick is handled separately in ReadPretblSlab.
        /// </summary>
        public void GetDefaultThick()
        {
            // Replaces a thickness of 999 or more with the standard floor's FloorThick. If no
            // standard floor matches, the value is left unchanged. preFloor is the last slab that
            // took its floor's default, and a later default slab on that floor copies it.
            int preFloor = -1;
            for (int i = 0; i < YJKPlate.PlateNum; ++i)
            {
                if (YJKPlate.Thickness[i] >= 999)
                {
                    // Example: two slabs with thickness 999 on floor 5, in sequence. The first
                    // slab looks up FloorThick, for instance 120, and sets preFloor. The second
                    // slab copies 120 without searching.
                    if (preFloor != -1 && YJKPlate.StdFlrID[i] == YJKPlate.StdFlrID[preFloor])
                    {
                        YJKPlate.Thickness[i] = YJKPlate.Thickness[preFloor];
                    }
                    else
                    {
                        // All standard floors are scanned without stopping, so if several share
                        // the ID, the last match sets the value.
                        for (int j = 0; j < YJKStdFloor.FloorNum; ++j)
                        {
                            if (YJKPlate.StdFlrID[i] == YJKStdFloor.FloorID[j])
                            {
                                YJKPlate.Thickness[i] = YJKStdFloor.SingleStdFloor[j].FloorThick;
                                preFloor = i;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads cantilever slab type definitions with the same count-then-read pattern as
        /// ReadPretblSubBeam. Six columns are read by position and the arrays are sized by the
        /// count.
        /// </summary>
        public void ReadPretblCantiSlabDef()
        {
            int CantiSlabDefNum = sqlHelper.QueryInt(CantiSlabDefSql);
            using SQLiteDataReader MySQLiteDataReader1 = sqlHelper.RunPrefixedQuery(CantiSlabDefSql);

            YJKCantiPlateType.CantiPlateTypeNum = CantiSlabDefNum;
            YJKCantiPlateType.CantiPlateTypeID = new long[CantiSlabDefNum];
            YJKCantiPlateType.CantiPlateTypeNo = new int[CantiSlabDefNum];
            YJKCantiPlateType.Kind = new int[CantiSlabDefNum];
            YJKCantiPlateType.CantiLength = new int[CantiSlabDefNum];
            YJKCantiPlateType.Width = new int[CantiSlabDefNum];
            YJKCantiPlateType.Thick = new int[CantiSlabDefNum];
            // As with the other loaders, reading stops at the end of the reader or at the count,
            // whichever comes first, and unread slots stay 0.
            for (int i = 0; MySQLiteDataReader1.Read() && i < CantiSlabDefNum; ++i)
            {
                int j = 0;
                // Each column is converted from its text form, so an empty or non-numeric cell
                // throws a FormatException and stops the load partway through.
                YJKCantiPlateType.CantiPlateTypeID[i] = Convert.ToInt32(MySQLiteDataReader1[j].ToString());
                ++j;
                YJKCantiPlateType.CantiPlateTypeNo[i] = Convert.ToInt32(MySQLiteDataReader1[j].ToString());
                ++j;
                YJKCantiPlateType.Kind[i] = Convert.ToInt32(MySQLiteDataReader1[j].ToString());
                ++j;
                YJKCantiPlateType.CantiLength[i] = Convert.ToInt32(MySQLiteDataReader1[j].ToString());
                ++j;
                YJKCantiPlateType.Width[i] = Convert.ToInt32(MySQLiteDataReader1[j].ToString());
                ++j;
                YJKCantiPlateType.Thick[i] = Convert.ToInt32(MySQLiteDataReader1[j].ToString());
                ++j;
            }
        }

    }
}
