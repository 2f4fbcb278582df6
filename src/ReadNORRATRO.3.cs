using System.Runtime.CompilerServices;
using System;
using System.Linq;
using System.Data.SQLite;
using System.Windows;
using System.Collections.Generic;

namespace TORLAREL {
    public partial class ReadNORRATRO
    {
        /// <summary>
        /// Loads all secondary beams into the parallel NORRATROSubBeam arrays, which all have
        /// length SubBeamNum. Column order in the query result must match the order of assignment
        /// below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReadPretblSubBeam()
        {
            // The count comes from one query and the rows from another, both built from the same
            // text.
            string SubBeamCmd = LookupText13;
            int SubBeamNum = xIX4ZaslB9.QueryInt(SubBeamCmd);
            SQLiteDataReader MySQLiteDataReader1 = xIX4ZaslB9.RunPrefixedQuery(SubBeamCmd);
            NORRATROSubBeam.SubBeamNum = SubBeamNum;
            NORRATROSubBeam.SubBeamID = new long[SubBeamNum];
            NORRATROSubBeam.SubBeamNo = new int[SubBeamNum];
            NORRATROSubBeam.StdFlrID = new long[SubBeamNum];
            NORRATROSubBeam.BeamTypeID = new long[SubBeamNum];
            NORRATROSubBeam.StartPX = new double[SubBeamNum];
            NORRATROSubBeam.StartPY = new double[SubBeamNum];
            NORRATROSubBeam.StartPZ = new double[SubBeamNum];
            NORRATROSubBeam.EndPX = new double[SubBeamNum];
            NORRATROSubBeam.EndPY = new double[SubBeamNum];
            NORRATROSubBeam.EndPZ = new double[SubBeamNum];
            NORRATROSubBeam.StartGridID = new long[SubBeamNum];
            NORRATROSubBeam.EndGridID = new long[SubBeamNum];
            // The loop stops at whichever ends first, the rows or the counted size. If fewer rows
            // arrive, the trailing entries keep their default values of 0.
            for (int i = 0; MySQLiteDataReader1.Read() && i < SubBeamNum; ++i)
            {
                int j = 0;
                // IDs go through Convert.ToInt32 before being widened to long, so stored values
                // must fit the int range.
                NORRATROSubBeam.SubBeamID[i] = Convert.ToInt32(MySQLiteDataReader1[j].ToString());
                ++j;
                NORRATROSubBeam.SubBeamNo[i] = Convert.ToInt32(MySQLiteDataReader1[j].ToString());
                ++j;
                NORRATROSubBeam.StdFlrID[i] = Convert.ToInt32(MySQLiteDataReader1[j].ToString());
                ++j;
                NORRATROSubBeam.BeamTypeID[i] = Convert.ToInt32(MySQLiteDataReader1[j].ToString());
                ++j;
                NORRATROSubBeam.StartPX[i] = Convert.ToDouble(MySQLiteDataReader1[j].ToString());
                ++j;
                NORRATROSubBeam.StartPY[i] = Convert.ToDouble(MySQLiteDataReader1[j].ToString());
                ++j;
                NORRATROSubBeam.StartPZ[i] = Convert.ToDouble(MySQLiteDataReader1[j].ToString());
                ++j;
                NORRATROSubBeam.EndPX[i] = Convert.ToDouble(MySQLiteDataReader1[j].ToString());
                ++j;
                NORRATROSubBeam.EndPY[i] = Convert.ToDouble(MySQLiteDataReader1[j].ToString());
                ++j;
                NORRATROSubBeam.EndPZ[i] = Convert.ToDouble(MySQLiteDataReader1[j].ToString());
                ++j;
                NORRATROSubBeam.StartGridID[i] = Convert.ToInt32(MySQLiteDataReader1[j].ToString());
                ++j;
                NORRATROSubBeam.EndGridID[i] = Convert.ToInt32(MySQLiteDataReader1[j].ToString());
                ++j;
            }
        }

        /// <summary>
        /// Loads the slab table, fills defaults for missing thicknesses, then builds per-floor
        /// model slabs: grid links, corrected vertex elevations and distinct thickness types. The
        /// floor, grid, beam, node and standard-floor data must be loaded first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReadPretblSlab()
        {
            string SlabCmd = LookupText14;
            int SlabNum = xIX4ZaslB9.QueryInt(SlabCmd);
            SQLiteDataReader MySQLiteDataReader1 = xIX4ZaslB9.RunPrefixedQuery(SlabCmd);
            NORRATROPlate.PlateNum = SlabNum;
            NORRATROPlate.PlateID = new long[SlabNum];
            NORRATROPlate.PlateNo = new int[SlabNum];
            NORRATROPlate.StdFlrID = new long[SlabNum];
            NORRATROPlate.GridsID = new string[SlabNum];
            NORRATROPlate.VertexX = new string[SlabNum];
            NORRATROPlate.VertexY = new string[SlabNum];
            NORRATROPlate.VertexZ = new string[SlabNum];
            NORRATROPlate.RoomIsHole = new int[SlabNum];
            NORRATROPlate.Thickness = new int[SlabNum];
            NORRATROPlate.ConnectionCode = new int[SlabNum];
            NORRATROPlate.DeadLoad = new double[SlabNum];
            NORRATROPlate.LiveLoad = new double[SlabNum];
            NORRATROPlate.TransWay = new int[SlabNum];
            NORRATROPlate.Ang1 = new double[SlabNum];
            NORRATROPlate.Ang2 = new double[SlabNum];
            NORRATROPlate.NotSupportEdgeNum = new int[SlabNum];
            NORRATROPlate.NotSupportEdgeId = new string[SlabNum];
            NORRATROPlate.ShapeIndex = new int[SlabNum];
            NORRATROPlate.PlateCenterX = new double[SlabNum];
            NORRATROPlate.PlateCenterY = new double[SlabNum];
            NORRATROPlate.HollowSlabeID = new long[SlabNum];
            // The per-floor jagged arrays are sized by model floor count. A floor with no slabs
            // keeps null entries.
            NORRATROPlate.MdlPlateID = new long[NORRATROMdlFloor.FloorNum][];
            NORRATROPlate.MdlGridIDArr = new long[NORRATROMdlFloor.FloorNum][][];
            NORRATROPlate.MdlLocArr = new Point[NORRATROMdlFloor.FloorNum][][];
            NORRATROPlate.MdlIsRoomHole = new int[NORRATROMdlFloor.FloorNum][];
            NORRATROPlate.MdlThick = new int[NORRATROMdlFloor.FloorNum][];
            NORRATROPlate.SIMThickIndex = new int[NORRATROMdlFloor.FloorNum][];
            NORRATROPlate.MdlMdlRcc = new int[NORRATROMdlFloor.FloorNum][];
            NORRATROPlate.MdlPointIDArr = new long[NORRATROMdlFloor.FloorNum][][];
            NORRATROPlate.SIMIndexArr = new int[NORRATROMdlFloor.FloorNum][][];
            NORRATROPlate.MdlRebarX = new int[NORRATROMdlFloor.FloorNum][];
            NORRATROPlate.MdlRebarY = new int[NORRATROMdlFloor.FloorNum][];
            NORRATROPlate.MdlRebarAngle = new double[NORRATROMdlFloor.FloorNum][];
            for (int i = 0; MySQLiteDataReader1.Read() && i < SlabNum; ++i)
            {
                int j = 0;
                NORRATROPlate.PlateID[i] = Convert.ToInt32(MySQLiteDataReader1[j].ToString());
                ++j;
                NORRATROPlate.PlateNo[i] = Convert.ToInt32(MySQLiteDataReader1[j].ToString());
                ++j;
                NORRATROPlate.StdFlrID[i] = Convert.ToInt32(MySQLiteDataReader1[j].ToString());
                ++j;
                NORRATROPlate.GridsID[i] = MySQLiteDataReader1[j].ToString();
                ++j;
                NORRATROPlate.VertexX[i] = MySQLiteDataReader1[j].ToString();
                ++j;
                NORRATROPlate.VertexY[i] = MySQLiteDataReader1[j].ToString();
                ++j;
                NORRATROPlate.VertexZ[i] = MySQLiteDataReader1[j].ToString();
                ++j;
                //预制板的全空房间
                NORRATROPlate.RoomIsHole[i] = Convert.ToInt32(MySQLiteDataReader1[j].ToString());
                ++j;
                NORRATROPlate.Thickness[i] = Convert.ToInt32(MySQLiteDataReader1[j].ToString());
                ++j;
                NORRATROPlate.ConnectionCode[i] = Convert.ToInt32(MySQLiteDataReader1[j].ToString());
                ++j;
                NORRATROPlate.DeadLoad[i] = Convert.ToDouble(MySQLiteDataReader1[j].ToString());
                ++j;
                NORRATROPlate.LiveLoad[i] = Convert.ToDouble(MySQLiteDataReader1[j].ToString());
                ++j;
                NORRATROPlate.TransWay[i] = Convert.ToInt32(MySQLiteDataReader1[j].ToString());
                ++j;
                NORRATROPlate.Ang1[i] = Convert.ToDouble(MySQLiteDataReader1[j].ToString());
                ++j;
                NORRATROPlate.Ang2[i] = Convert.ToDouble(MySQLiteDataReader1[j].ToString());
                ++j;
                NORRATROPlate.NotSupportEdgeNum[i] = Convert.ToInt32(MySQLiteDataReader1[j].ToString());
                ++j;
                NORRATROPlate.NotSupportEdgeId[i] = MySQLiteDataReader1[j].ToString();
                ++j;
                NORRATROPlate.ShapeIndex[i] = Convert.ToInt32(MySQLiteDataReader1[j].ToString());
                ++j;
                NORRATROPlate.PlateCenterX[i] = Convert.ToDouble(MySQLiteDataReader1[j].ToString());
                ++j;
                NORRATROPlate.PlateCenterY[i] = Convert.ToDouble(MySQLiteDataReader1[j].ToString());
                ++j;
                NORRATROPlate.HollowSlabeID[i] = Convert.ToInt32(MySQLiteDataReader1[j].ToString());
                ++j;
            }
            // Must run after all rows are read, since it works from the filled parallel arrays.
            NORRATROPlate.GetArr();
            GetDefaultThick();
            // Reset here so that types build up from zero across all floors on each call.
            NORRATROPlateType.PlateTypeNum = 0;
            for (int floorIndex = 0; floorIndex < NORRATROMdlFloor.FloorNum; floorIndex++)
            {
                // The floor ID is taken from the model's own floor table, so it is a number and
                // not user text.
                string MdlSlabCmd = "select Count(*) from pretblMdlSlab where StdFlrID=" + NORRATROMdlFloor.StdFloorID[floorIndex].ToString();
                MySQLiteDataReader1 = xIX4ZaslB9.RunQuery(MdlSlabCmd);
                MySQLiteDataReader1.Read();
                int Rows = Convert.ToInt32(MySQLiteDataReader1[0].ToString());
                // Floors with no model slabs are skipped entirely.
                if (Rows != 0)
                {
                    NORRATROPlate.MdlPlateID[floorIndex] = new long[Rows];
                    NORRATROPlate.MdlGridIDArr[floorIndex] = new long[Rows][];
                    NORRATROPlate.MdlLocArr[floorIndex] = new Point[Rows][];
                    NORRATROPlate.MdlIsRoomHole[floorIndex] = new int[Rows];
                    NORRATROPlate.MdlThick[floorIndex] = new int[Rows];
                    NORRATROPlate.MdlMdlRcc[floorIndex] = new int[Rows];
                    NORRATROPlate.SIMThickIndex[floorIndex] = new int[Rows];
                    NORRATROPlate.MdlPointIDArr[floorIndex] = new long[Rows][];
                    NORRATROPlate.SIMIndexArr[floorIndex] = new int[Rows][];
                    NORRATROPlate.MdlRebarX[floorIndex] = new int[Rows];
                    NORRATROPlate.MdlRebarY[floorIndex] = new int[Rows];
                    NORRATROPlate.MdlRebarAngle[floorIndex] = new double[Rows];

                    MdlSlabCmd = "select * from pretblMdlSlab where StdFlrID=" + NORRATROMdlFloor.StdFloorID[floorIndex].ToString();

                    MySQLiteDataReader1 = xIX4ZaslB9.RunQuery(MdlSlabCmd);
                    int CheckNum = 0;
                    double MdlSumZ = 0;
                    int CheckMdlPointNum = 0;



                    // This first pass only sums every parseable raw vertex Z on the floor to
                    // decide how Z is offset later. The reader is run again below because a data
                    // reader can only go forward.
                    for (int i = 0; i < Rows; ++i)
                    {
                        int j = 0;
                        MySQLiteDataReader1.Read();
                        // Model slab IDs are made unique across floors by packing the floor index
                        // into the last three digits, so ID 57 on floor 3 becomes 57003. This
                        // holds only while there are fewer than 1000 floors.
                        NORRATROPlate.MdlPlateID[floorIndex][i] = Convert.ToInt64(MySQLiteDataReader1[j].ToString()) * 1000 + floorIndex;
                        ++j;
                        ++j;
                        ++j;
                        // Vertex strings are split on '#', ',', '(', ')' and ':' with empties
                        // dropped, so any mix of those separators gives one token per value.
                        string[] GridIDArr = MySQLiteDataReader1[j].ToString().Split(new[] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);
                        ++j;
                        string[] XArr = MySQLiteDataReader1[j].ToString().Split(new[] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);
                        ++j;
                        string[] YArr = MySQLiteDataReader1[j].ToString().Split(new[] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);
                        ++j;
                        string[] ZArr = MySQLiteDataReader1[j].ToString().Split(new[] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);
                        ++j;
                        // Tokens that fail to parse are skipped, and they are left out of both the
                        // sum and the count.
                        for (int k = 0; k < ZArr.Length; ++k)
                        {
                            try
                            {
                                MdlSumZ += Convert.ToDouble(ZArr[k]);
                                ++CheckMdlPointNum;
                            }
                            catch { }
                        }
                    }
                    // If the mean raw Z is above 1750, CheckNum becomes 1 and unmatched vertices
                    // get only LevelB added; otherwise they get LevelB + Height. With no parseable
                    // Z, 0/0 gives NaN, the comparison is false and CheckNum stays 0.
                    if ((MdlSumZ / CheckMdlPointNum) > 1750)
                    {
                        ++CheckNum;
                    }



                    // Same query as the first pass, reopened so the rows can be read again from
                    // the first one.
                    MySQLiteDataReader1 = xIX4ZaslB9.RunQuery(MdlSlabCmd);

                    int DefThickFlag = 0;

                    // Finds this floor's standard floor to get the default thickness and the
                    // concrete grade. The grade is written to every slab on the floor.
                    for (int j = 0; j < NORRATROStdFloor.FloorID.Length; ++j)
                    {
                        if (NORRATROStdFloor.FloorID[j] == NORRATROMdlFloor.StdFloorID[floorIndex])
                        {
                            DefThickFlag = NORRATROStdFloor.SingleStdFloor[j].FloorThick;
                            if (NORRATROPlate.MdlMdlRcc[floorIndex] != null)
                            {
                                for (int k = 0; k < NORRATROPlate.MdlMdlRcc[floorIndex].Length; ++k)
                                {
                                    NORRATROPlate.MdlMdlRcc[floorIndex][k] = NORRATROStdFloor.SingleStdFloor[j].FloorConcGrade;
                                }
                            }
                        }


                    }






                    for (int i = 0; i < Rows; ++i)
                    {
                        int j = 0;
                        MySQLiteDataReader1.Read();
                        NORRATROPlate.MdlPlateID[floorIndex][i] = Convert.ToInt64(MySQLiteDataReader1[j].ToString()) * 1000 + floorIndex;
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


                        // A slab with no Z text gets one placeholder value per grid in all of X, Y
                        // and Z, which all refer to the same array. The placeholder is checked
                        // below to choose lookup by grid ID only.
                        if (ZArr == null || ZArr.Length == 0)
                        {
                            // The three names refer to one array, so writing any of them writes
                            // all three.
                            ZArr = YArr = XArr = new string[GridIDArr.Length];
                            for (int n = 0; n < XArr.Length; ++n){ XArr[n] = YArr[n] = ZArr[n] = (1111.1).ToString(); }
                        }









                        NORRATROPlate.MdlGridIDArr[floorIndex][i] = new long[GridIDArr.Length];
                        NORRATROPlate.MdlPointIDArr[floorIndex][i] = new long[GridIDArr.Length];
                        NORRATROPlate.SIMIndexArr[floorIndex][i] = new int[GridIDArr.Length];
                        for (int n = 0; n < GridIDArr.Length; ++n)
                        {
                            // Grid IDs use the same packing as slab IDs (ID * 1000 + floorIndex),
                            // so they can be compared directly with NORRATROGrid.MdlGridID.
                            NORRATROPlate.MdlGridIDArr[floorIndex][i][n] = Convert.ToInt64(GridIDArr[n]) * 1000 + floorIndex;
                            // -1 marks a vertex with no grid-point index assigned yet.
                            NORRATROPlate.SIMIndexArr[floorIndex][i][n] = -1;
                        }
                        int ii = 0;
                        // This builds the slab's ordered list of grid-point IDs. The list has one
                        // slot per grid, and ii is the next free slot. The loop stops when every
                        // slot is filled.
                        for (int n = 0; n < NORRATROPlate.MdlGridIDArr[floorIndex][i].Length; ++n)
                        {
                            if (ii == NORRATROPlate.MdlPointIDArr[floorIndex][i].Length) { break; }
                            // Placeholder coordinates: the grid is matched by ID alone and its
                            // start point is written to the current slot without any geometric
                            // check.
                            if (XArr[0] == (1111.1).ToString() && YArr[0] == (1111.1).ToString() && ZArr[0] == (1111.1).ToString())
                            {
                                for (int m = 0; m < NORRATROGrid.MdlGridID[floorIndex].Length; ++m)
                                {
                                    if (NORRATROGrid.MdlGridID[floorIndex][m] == NORRATROPlate.MdlGridIDArr[floorIndex][i][n])
                                    {
                                        NORRATROPlate.MdlPointIDArr[floorIndex][i][ii] = NORRATROGrid.MdlStartPointID[floorIndex][m];
                                        NORRATROPlate.SIMIndexArr[floorIndex][i][ii] = NORRATROGrid.SIMStartIndex[floorIndex][m];
                                        break;
                                    }
                                }
                                continue;
                            }
                            // The first grid fixes the walk direction. Whichever end lies within
                            // 30 of the first vertex is stored first and the other end is stored
                            // second, so two slots are filled.
                            if (n == 0)
                            {
                                for (int m = 0; m < NORRATROGrid.MdlGridID[floorIndex].Length; ++m)
                                {
                                    if (NORRATROGrid.MdlGridID[floorIndex][m] == NORRATROPlate.MdlGridIDArr[floorIndex][i][n])
                                    {
                                        Point P = new Point(Convert.ToDouble(XArr[n]), Convert.ToDouble(YArr[n]), Convert.ToDouble(ZArr[n]));

                                        if (CheckNum == 0)
                                        {
                                            // With CheckNum 0, the raw Z is taken as relative to
                                            // the floor top, so LevelB + Height is added before
                                            // matching. Example: z 0, LevelB 3000, Height 3000
                                            // gives 6000.
                                            P.z = P.z + NORRATROMdlFloor.LevelB[floorIndex] + NORRATROMdlFloor.Height[floorIndex];
                                        }
                                        else
                                        {
                                            P.z = P.z + NORRATROMdlFloor.LevelB[floorIndex];
                                        }
                                        // Tolerance of 30 in model units on both ends of the grid.
                                        if (NORRATROGrid.MdlStartLoc[floorIndex][m].IsSame(P, 30))
                                        {
                                            NORRATROPlate.MdlPointIDArr[floorIndex][i][ii] = NORRATROGrid.MdlStartPointID[floorIndex][m];
                                            NORRATROPlate.SIMIndexArr[floorIndex][i][ii] = NORRATROGrid.SIMStartIndex[floorIndex][m];
                                            ++ii;
                                            NORRATROPlate.MdlPointIDArr[floorIndex][i][ii] = NORRATROGrid.MdlEndPointID[floorIndex][m];
                                            NORRATROPlate.SIMIndexArr[floorIndex][i][ii] = NORRATROGrid.SIMEndIndex[floorIndex][m];
                                            ++ii;
                                            break;
                                        }
                                        else if (NORRATROGrid.MdlEndLoc[floorIndex][m].IsSame(P, 30))
                                        {
                                            NORRATROPlate.MdlPointIDArr[floorIndex][i][ii] = NORRATROGrid.MdlEndPointID[floorIndex][m];
                                            NORRATROPlate.SIMIndexArr[floorIndex][i][ii] = NORRATROGrid.SIMEndIndex[floorIndex][m];
                                            ++ii;
                                            NORRATROPlate.MdlPointIDArr[floorIndex][i][ii] = NORRATROGrid.MdlStartPointID[floorIndex][m];
                                            NORRATROPlate.SIMIndexArr[floorIndex][i][ii] = NORRATROGrid.SIMStartIndex[floorIndex][m];
                                            ++ii;
                                            break;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // For later grids, each end point is added only if it is not
                                // already in the list, so shared corners are not repeated.
                                for (int m = 0; m < NORRATROGrid.MdlGridID[floorIndex].Length; ++m)
                                {
                                    if (NORRATROGrid.MdlGridID[floorIndex][m] == NORRATROPlate.MdlGridIDArr[floorIndex][i][n])
                                    {
                                        long id1 = NORRATROGrid.MdlStartPointID[floorIndex][m], id2 = NORRATROGrid.MdlEndPointID[floorIndex][m];
                                        int startCount = 0, endCount = 0;
                                        // Counts how often each end of this grid already appears
                                        // among the filled slots.
                                        for (int mm = 0; mm < ii; ++mm)
                                        {
                                            if (NORRATROPlate.MdlPointIDArr[floorIndex][i][mm] == id1) { ++startCount; }
                                            if (NORRATROPlate.MdlPointIDArr[floorIndex][i][mm] == id2) { ++endCount; }
                                        }
                                        if (startCount == 0)
                                        {
                                            // A write past the last slot throws, and the catch
                                            // drops it, so the list never grows beyond the grid
                                            // count.
                                            try 
                                            { 
                                                NORRATROPlate.MdlPointIDArr[floorIndex][i][ii] = id1;
                                                NORRATROPlate.SIMIndexArr[floorIndex][i][ii] = NORRATROGrid.SIMStartIndex[floorIndex][m];
                                                ++ii; 
                                            } 
                                            catch { }   
                                        }
                                        // If the end point is already present, the slab edge
                                        // closes back on a stored point and nothing more is added
                                        // for this grid.
                                        if (endCount != 0) { break; }
                                        try 
                                        { 
                                            NORRATROPlate.MdlPointIDArr[floorIndex][i][ii] = id2;
                                            NORRATROPlate.SIMIndexArr[floorIndex][i][ii] = NORRATROGrid.SIMEndIndex[floorIndex][m];
                                            ++ii; 
                                        } 
                                        catch { }
                                        
                                        break;
                                    }
                                }
                            }
                        }
                        // Vertex locations are taken from the X/Y/Z text, one point per X token. Y
                        // and Z must have at least as many tokens.
                        NORRATROPlate.MdlLocArr[floorIndex][i] = new Point[XArr.Length];
                        for (int z = 0; z < XArr.Length; ++z)
                        {
                            //顶标高转换，楼板的取值
                            NORRATROPlate.MdlLocArr[floorIndex][i][z] = new Point(Convert.ToDouble(XArr[z]), Convert.ToDouble(YArr[z]), Convert.ToDouble(ZArr[z]));
                            int sum = 0;
                            double meanZ = 0;
                            // Averages the mid-height Z of every beam on the floor whose grid is
                            // one of this slab's edges. The result is used to pick between the
                            // floor-top and floor-bottom elevations.
                            if (NORRATROBeam.MdlBeamStartID[floorIndex] != null)
                            {
                                for (int k = 0; k < NORRATROBeam.MdlGridID[floorIndex].Length; ++k)
                                {
                                    for (int m = 0; m < NORRATROPlate.MdlGridIDArr[floorIndex][i].Length; ++m)
                                    {
                                        if (NORRATROBeam.MdlGridID[floorIndex][k] == NORRATROPlate.MdlGridIDArr[floorIndex][i][m])
                                        {
                                            meanZ += (NORRATROBeam.MdlBeamStartLoc[floorIndex][k].z + NORRATROBeam.MdlBeamEndLoc[floorIndex][k].z) / 2;
                                            ++sum;
                                        }
                                    }
                                }
                            }

                            if (sum != 0)
                            {
                                meanZ = meanZ / sum;
                                double meanZ_1 = NORRATROPlate.MdlLocArr[floorIndex][i][z].z + NORRATROMdlFloor.LevelB[floorIndex] + NORRATROMdlFloor.Height[floorIndex];
                                double meanZ_2 = NORRATROPlate.MdlLocArr[floorIndex][i][z].z + NORRATROMdlFloor.LevelB[floorIndex];
                                // Keeps whichever candidate lies nearer the beam elevation.
                                // Example: raw z 0, LevelB 3000, Height 3000, beam mean 5950:
                                // candidates are 6000 and 3000, so 6000 is kept.
                                if (Math.Abs(meanZ - meanZ_1) < Math.Abs(meanZ - meanZ_2))
                                {
                                    NORRATROPlate.MdlLocArr[floorIndex][i][z].z = meanZ_1;
                                }
                                else
                                {
                                    NORRATROPlate.MdlLocArr[floorIndex][i][z].z = meanZ_2;
                                }
                            }
                            else
                            {
                                // With no bounding beams, this falls back to the same offset rule
                                // the floor-wide CheckNum chose.
                                if (CheckNum == 0)
                                {
                                    NORRATROPlate.MdlLocArr[floorIndex][i][z].z += NORRATROMdlFloor.LevelB[floorIndex] + NORRATROMdlFloor.Height[floorIndex];
                                }
                                else
                                {
                                    NORRATROPlate.MdlLocArr[floorIndex][i][z].z += NORRATROMdlFloor.LevelB[floorIndex];
                                }
                            }
                            // Vertices within 30 of a node on the level above (index floorIndex +
                            // 1) are snapped to that node's X/Y, but they keep their corrected Z.
                            // The node arrays must therefore have an entry for floorIndex + 1.
                            double TempZ = NORRATROPlate.MdlLocArr[floorIndex][i][z].z;
                            for (int x = 0; x < NORRATRONode.MdlNodeLoc[floorIndex + 1].Length; ++x)
                            {
                                if (NORRATROPlate.MdlLocArr[floorIndex][i][z].IsSame(NORRATRONode.MdlNodeLoc[floorIndex + 1][x], 30))
                                {
                                    NORRATROPlate.MdlLocArr[floorIndex][i][z] = new Point(NORRATRONode.MdlNodeLoc[floorIndex + 1][x]);
                                    NORRATROPlate.MdlLocArr[floorIndex][i][z].z = TempZ;
                                    break;
                                }
                            }

                        }
                        //标高不同
                        int zCount = 0;
                        // Counts the closed-ring edges (the last vertex wraps to the first) whose
                        // ends differ in Z by more than 0.001, and records the largest such
                        // difference.
                        double maxDif = 0;
                        for (int m = 0; m < NORRATROPlate.MdlLocArr[floorIndex][i].Length; ++m)
                        {
                            int newM = (m + 1) % NORRATROPlate.MdlLocArr[floorIndex][i].Length;
                            if (Math.Abs(NORRATROPlate.MdlLocArr[floorIndex][i][m].z - NORRATROPlate.MdlLocArr[floorIndex][i][newM].z) > 0.001)
                            {
                                ++zCount;
                                maxDif = Math.Max(maxDif, Math.Abs(NORRATROPlate.MdlLocArr[floorIndex][i][m].z - NORRATROPlate.MdlLocArr[floorIndex][i][newM].z));
                            }
                        }
                        // More than two uneven edges but all within 150 is treated as one flat
                        // slab. Every vertex is set to the most frequent Z, and ties go to the
                        // higher Z. Example: Z values 3000, 3000, 3100, 3100, 2950 become 3100.
                        if (zCount > 2 && maxDif < 150)
                        {
                            List<double> ZArr1 = new List<double>();
                            List<int> ZNum = new List<int>();
                            for (int m = 0; m < NORRATROPlate.MdlLocArr[floorIndex][i].Length; ++m)
                            {
                                int m0 = 0;
                                for (int n = 0; n < ZArr1.Count; ++n)
                                {
                                    // Z values within 0.001 of each other are counted as one
                                    // level.
                                    if (Math.Abs(NORRATROPlate.MdlLocArr[floorIndex][i][m].z - ZArr1[n]) < 0.001)
                                    {
                                        ++ZNum[n];
                                        ++m0;
                                        break;
                                    }
                                }
                                if (m0 == 0)
                                {
                                    ZArr1.Add(NORRATROPlate.MdlLocArr[floorIndex][i][m].z);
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
                            for (int m = 0; m < NORRATROPlate.MdlLocArr[floorIndex][i].Length; ++m)
                            {
                                NORRATROPlate.MdlLocArr[floorIndex][i][m].z = newZ;
                            }

                        }
                        //z平面
                        if (zCount == 2 && maxDif < 300)
                        {
                            List<double> ZArr1 = new List<double>();
                            List<int> ZNum = new List<int>();
                            for (int m = 0; m < NORRATROPlate.MdlLocArr[floorIndex][i].Length; ++m)
                            {
                                int m0 = 0;
                                for (int n = 0; n < ZArr1.Count; ++n)
                                {
                                    if (Math.Abs(NORRATROPlate.MdlLocArr[floorIndex][i][m].z - ZArr1[n]) < 0.001)
                                    {
                                        ++ZNum[n];
                                        ++m0;
                                        break;
                                    }
                                }
                                if (m0 == 0)
                                {
                                    ZArr1.Add(NORRATROPlate.MdlLocArr[floorIndex][i][m].z);
                                    ZNum.Add(1);
                                }
                            }
                            if (ZNum.Count == 2)
                            {
                                if (ZNum[0] == 1)
                                {
                                    for (int m = 0; m < NORRATROPlate.MdlLocArr[floorIndex][i].Length; ++m)
                                    {
                                        NORRATROPlate.MdlLocArr[floorIndex][i][m].z = ZArr1[1];
                                    }
                                }
                                else
                                {
                                    for (int m = 0; m < NORRATROPlate.MdlLocArr[floorIndex][i].Length; ++m)
                                    {
                                        NORRATROPlate.MdlLocArr[floorIndex][i][m].z = ZArr1[0];
                                    }
                                }
                            }
                        }



                        // Room-hole and thickness columns are read only when the slab has as many
                        // grids as vertices. Otherwise these stay 0 and no thickness type is
                        // assigned to the slab.
                        if (NORRATROPlate.MdlGridIDArr[floorIndex][i].Length == NORRATROPlate.MdlLocArr[floorIndex][i].Length)
                        {
                            NORRATROPlate.MdlIsRoomHole[floorIndex][i] = Convert.ToInt32(MySQLiteDataReader1[j].ToString());
                            ++j;

                            NORRATROPlate.MdlThick[floorIndex][i] = Convert.ToInt32(MySQLiteDataReader1[j].ToString());
                            ++j;

                            // A thickness of 999 or more means the floor default, which is the
                            // standard floor's FloorThick found above.
                            if (NORRATROPlate.MdlThick[floorIndex][i] >= 999)
                            {
                                NORRATROPlate.MdlThick[floorIndex][i] = DefThickFlag;
                            }



                            // The very first slab of the first floor starts the list of distinct
                            // thicknesses. SIMThickIndex stores each slab's index into PlateThick.
                            if (floorIndex == 0 && i == 0)
                            {
                                NORRATROPlateType.PlateTypeNum = 1;
                                NORRATROPlateType.PlateThick = new int[1];
                                NORRATROPlateType.PlateThick[0] = NORRATROPlate.MdlThick[floorIndex][i];
                                NORRATROPlate.SIMThickIndex[floorIndex][i] = NORRATROPlateType.PlateTypeNum - 1;
                            }
                            else
                            {
                                int TypeNumMaxBak = NORRATROPlateType.PlateTypeNum;
                                // The list is still empty if earlier floors had no slabs or no
                                // slab passed the length check. In that case the first thickness
                                // is added here.
                                if (TypeNumMaxBak == 0)
                                {
                                    ++NORRATROPlateType.PlateTypeNum;
                                    Array.Resize(ref NORRATROPlateType.PlateThick, NORRATROPlateType.PlateTypeNum);
                                    NORRATROPlateType.PlateThick[NORRATROPlateType.PlateTypeNum - 1] = NORRATROPlate.MdlThick[floorIndex][i];
                                    NORRATROPlate.SIMThickIndex[floorIndex][i] = NORRATROPlateType.PlateTypeNum - 1;
                                }
                                // The loop runs only over types that existed before this slab. A
                                // thickness that matches none of them is appended after the last
                                // one has been compared.
                                for (int j1 = 0; j1 < TypeNumMaxBak; ++j1)
                                {
                                    if (NORRATROPlate.MdlThick[floorIndex][i] == NORRATROPlateType.PlateThick[j1])
                                    {
                                        NORRATROPlate.SIMThickIndex[floorIndex][i] = j1;
                                        break;
                                    }
                                    else
                                    {
                                        if (j1 == NORRATROPlateType.PlateTypeNum - 1)
                                        {
                                            ++NORRATROPlateType.PlateTypeNum;
                                            Array.Resize(ref NORRATROPlateType.PlateThick, NORRATROPlateType.PlateTypeNum);
                                            NORRATROPlateType.PlateThick[NORRATROPlateType.PlateTypeNum - 1] = NORRATROPlate.MdlThick[floorIndex][i];
                                            NORRATROPlate.SIMThickIndex[floorIndex][i] = NORRATROPlateType.PlateTypeNum - 1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetDefaultThick()
        {
            // Replaces a thickness of 999 or more with the standard floor's FloorThick. If no
            // standard floor matches, the value is left unchanged.
            for (int i = 0; i < NORRATROPlate.PlateNum; ++i)
            {
                int preFloor = 0;
                if (NORRATROPlate.Thickness[i] >= 999)
                {
                    if (i != 0 && NORRATROPlate.StdFlrID[i] == NORRATROPlate.StdFlrID[preFloor])
                    {
                        NORRATROPlate.Thickness[i] = NORRATROPlate.Thickness[preFloor];
                    }
                    else
                    {
                        for (int j = 0; j < NORRATROStdFloor.FloorNum; ++j)
                        {
                            if (NORRATROPlate.StdFlrID[i] == NORRATROStdFloor.FloorID[j])
                            {
                                NORRATROPlate.Thickness[i] = NORRATROStdFloor.SingleStdFloor[j].FloorThick;
                                preFloor = i;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads cantilever slab types into parallel arrays of length CantiPlateTypeNum. The
        /// columns are read in query order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReadPretblCantiSlabDef()
        {
            string CantiSlabDefCmd = LookupText15;
            int CantiSlabDefNum = xIX4ZaslB9.QueryInt(CantiSlabDefCmd);
            SQLiteDataReader MySQLiteDataReader1 = xIX4ZaslB9.RunPrefixedQuery(CantiSlabDefCmd);

            NORRATROCantiPlateType.CantiPlateTypeNum = CantiSlabDefNum;
            NORRATROCantiPlateType.CantiPlateTypeID = new long[CantiSlabDefNum];
            NORRATROCantiPlateType.CantiPlateTypeNo = new int[CantiSlabDefNum];
            NORRATROCantiPlateType.Kind = new int[CantiSlabDefNum];
            NORRATROCantiPlateType.CantiLength = new int[CantiSlabDefNum];
            NORRATROCantiPlateType.Width = new int[CantiSlabDefNum];
            NORRATROCantiPlateType.Thick = new int[CantiSlabDefNum];
            // Rows beyond the counted size are ignored, and missing rows leave zeros.
            for (int i = 0; MySQLiteDataReader1.Read() && i < CantiSlabDefNum; ++i)
            {
                int j = 0;
                NORRATROCantiPlateType.CantiPlateTypeID[i] = Convert.ToInt32(MySQLiteDataReader1[j].ToString());
                ++j;
                NORRATROCantiPlateType.CantiPlateTypeNo[i] = Convert.ToInt32(MySQLiteDataReader1[j].ToString());
                ++j;
                NORRATROCantiPlateType.Kind[i] = Convert.ToInt32(MySQLiteDataReader1[j].ToString());
                ++j;
                NORRATROCantiPlateType.CantiLength[i] = Convert.ToInt32(MySQLiteDataReader1[j].ToString());
                ++j;
                NORRATROCantiPlateType.Width[i] = Convert.ToInt32(MySQLiteDataReader1[j].ToString());
                ++j;
                NORRATROCantiPlateType.Thick[i] = Convert.ToInt32(MySQLiteDataReader1[j].ToString());
                ++j;
            }
        }

    }
}
