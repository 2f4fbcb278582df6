/*
 * Loads wall-hole types, wall holes, beam sections and beam segments from a SQLite model database
 * into the YJK* arrays that ReadYJK shares, and derives per-floor geometry from them. Each reader
 * first gets a row count to size its arrays, then reads the rows. For every model floor it
 * re-reads the rows of that floor's standard floor, encoding IDs as raw ID * 1000 + floor index.
 * It places holes and beams by matching their grid IDs against YJKGrid. Types must be read before
 * their instances, and ReadPretblWallHole must run before UpdateWallHoleToWall, because later
 * steps look up what earlier ones stored.
 */
using System;
using System.Data.SQLite;
using Materials;

namespace TORLAREL
{
    /// <summary>
    /// YJK-A数据读取类
    /// </summary>

    public partial class ReadYJK
    {
        /// <summary>
        /// Sets a height for every wall on every model floor. Each wall starts with its floor's
        /// height. On floors above the first, a wall whose top is level is then matched against
        /// level walls on the floor below, and its height becomes the difference between the two
        /// start-point z values. The outer index of MdlWallID must line up with YJKMdlFloor.Height.
        /// </summary>
        public void UpdatetblWallSeg()
        {
            // With no walls loaded, MdlWallHeight is left unchanged.
            if (YJKWall.MdlWallID == null)
            {
                return;
            }
            YJKWall.MdlWallHeight = new int[YJKWall.MdlWallID.Length][];
            for (int i = 0; i < YJKWall.MdlWallID.Length; i++)
            {
                if (YJKWall.MdlWallID[i] != null)
                {
                    YJKWall.MdlWallHeight[i] = new int[YJKWall.MdlWallID[i].Length];
                    for (int j = 0; j < YJKWall.MdlWallID[i].Length; j++)
                    {
                        // This is the default, and it stays for walls on floor 0, walls with
                        // sloped tops and walls with no match below.
                        YJKWall.MdlWallHeight[i][j] = YJKMdlFloor.Height[i];
                    }
                }
            }
            for (int i = 0; i < YJKWall.MdlWallID.Length; i++)
            {
                // Floor 0 has no floor below it, so only i > 0 is compared with floor i - 1.
                if (YJKWall.MdlWallID[i] != null && i > 0)
                {
                    for (int j = 0; j < YJKWall.MdlWallID[i].Length; j++)
                    {
                        PlateLine PLThisWall = new PlateLine(YJKWall.MdlWallStartLoc[i][j], YJKWall.MdlWallEndLoc[i][j]);
                        // If the start and end z differ by more than 1, the top edge slopes, and
                        // the wall keeps its floor height.
                        if (Math.Abs(YJKWall.MdlWallStartLoc[i][j].z - YJKWall.MdlWallEndLoc[i][j].z) > 1)
                            continue;
                        int k;
                        if (YJKWall.MdlWallID[i - 1] == null)
                            continue;
                        for (k = 0; k < YJKWall.MdlWallID[i - 1].Length; k++)
                        {
                            PlateLine PLBelowWall = new PlateLine(YJKWall.MdlWallStartLoc[i - 1][k], YJKWall.MdlWallEndLoc[i - 1][k]);
                            if (Math.Abs(YJKWall.MdlWallStartLoc[i - 1][k].z - YJKWall.MdlWallEndLoc[i - 1][k].z) > 1)
                                continue;
                            // A candidate on the floor below must lie within 400 of this wall's
                            // midpoint.
                            if (PlateLine.GetDisToLine(PLBelowWall, PLThisWall.MidP, 10000000) > 400)
                                continue;
                            if (!Point.IsParallel(PLBelowWall.Vector, PLThisWall.Vector))
                                continue;
                            // The pair is accepted when LocRelation returns 0 for at least one of
                            // the two tests: this wall's midpoint against the wall below, or the
                            // lower wall's midpoint against this wall.
                            if (PlateLine.LocRelation(PLBelowWall, PLThisWall.MidP, 10) != 0 && PlateLine.LocRelation(PLThisWall, PLBelowWall.MidP, 10) != 0)
                                continue;
                            // Every accepted wall below overwrites the value, so the last match in
                            // the list wins. Example: this start z 6600 and the lower start z 3300
                            // give a height of 3300. Convert.ToInt32 rounds a fractional
                            // difference to the nearest integer.
                            YJKWall.MdlWallHeight[i][j] = Convert.ToInt32(YJKWall.MdlWallStartLoc[i][j].z - YJKWall.MdlWallStartLoc[i - 1][k].z);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills YJKWallHoleType with one entry per hole type. The columns are read in the order
        /// ID, number, width B and height H. ReadPretblWallHole later looks up B and H by type ID.
        /// </summary>
        public void ReadPretblWallHoleDef()
        {
            // The count sizes every array. If the query returns fewer rows, the trailing entries
            // stay 0.
            int WallHoleTypeNum = sqlHelper.QueryInt(WallHoleDefSql);
            using SQLiteDataReader reader = sqlHelper.RunPrefixedQuery(WallHoleDefSql);

            YJKWallHoleType.WallHoleTypeNum = WallHoleTypeNum;
            YJKWallHoleType.WallHoleTypeID = new long[WallHoleTypeNum];
            YJKWallHoleType.WallHoleTypeNo = new int[WallHoleTypeNum];
            YJKWallHoleType.WallHoleTypeB = new int[WallHoleTypeNum];
            YJKWallHoleType.WallHoleTypeH = new int[WallHoleTypeNum];

            // The loop stops at whichever ends first, the reader or the counted size, so extra
            // rows are ignored.
            for (int i = 0; reader.Read() && i < WallHoleTypeNum; ++i)
            {
                int idx = 0;
                YJKWallHoleType.WallHoleTypeID[i] = Convert.ToInt32(reader[idx].ToString()); idx++;
                YJKWallHoleType.WallHoleTypeNo[i] = Convert.ToInt32(reader[idx].ToString()); idx++;
                YJKWallHoleType.WallHoleTypeB[i] = Convert.ToInt32(reader[idx].ToString()); idx++;
                YJKWallHoleType.WallHoleTypeH[i] = Convert.ToInt32(reader[idx].ToString()); idx++;
            }
        }

        /// <summary>
        /// Reads the standard-floor wall-hole rows into flat arrays. It then builds per-model-floor
        /// jagged arrays from WallHoleCalcData and computes four corner points for each hole from
        /// its grid line, its distance along the grid, its type's width and height, and its bottom
        /// offset.
        /// </summary>
        public void ReadPretblWallHole()
        {
            int WallHoleNum = sqlHelper.QueryInt(WallHoleSql);
            // The same variable holds each successive reader. Each one is closed before the next
            // query and at the end.
            SQLiteDataReader reader = sqlHelper.RunPrefixedQuery(WallHoleSql);

            WallHole wh = this.YJKWallHole;

            wh.WallHoleNum = WallHoleNum;

            wh.WallHoleID = new long[WallHoleNum];
            wh.WallHoleNo = new int[WallHoleNum];
            wh.StdFlrID = new long[WallHoleNum];
            wh.WallHoleTypeID = new long[WallHoleNum];
            wh.GridID = new long[WallHoleNum];

            wh.WallHoleHorizPara = new int[WallHoleNum];
            wh.WallHoleBottomHOffset = new int[WallHoleNum];

            // One slot per model floor. A floor whose standard floor has no holes keeps a null
            // slot, and UpdateWallHoleToWall checks for that.
            wh.MdlWallHoleID = new long[YJKMdlFloor.FloorNum][];
            wh.MdlHoleTypeID = new long[YJKMdlFloor.FloorNum][];
            wh.MdlGridID = new long[YJKMdlFloor.FloorNum][];
            wh.MdlWallHoleDis = new int[YJKMdlFloor.FloorNum][];
            wh.MdlWallBottomOff = new int[YJKMdlFloor.FloorNum][];

            wh.StartBottomLoc = new Point[YJKMdlFloor.FloorNum][];
            wh.EndBottomLoc = new Point[YJKMdlFloor.FloorNum][];
            wh.StartTopLoc = new Point[YJKMdlFloor.FloorNum][];
            wh.EndTopLoc = new Point[YJKMdlFloor.FloorNum][];

            for (int i = 0; reader.Read() && i < WallHoleNum; ++i)
            {
                int idx = 0;
                wh.WallHoleID[i] = Convert.ToInt32(reader[idx].ToString()); idx++;
                wh.WallHoleNo[i] = Convert.ToInt32(reader[idx].ToString()); idx++;
                wh.StdFlrID[i] = Convert.ToInt32(reader[idx].ToString()); idx++;
                wh.WallHoleTypeID[i] = Convert.ToInt32(reader[idx].ToString()); idx++;
                wh.GridID[i] = Convert.ToInt32(reader[idx].ToString()); idx++;
                wh.WallHoleHorizPara[i] = Convert.ToInt32(reader[idx].ToString()); idx++;
                wh.WallHoleBottomHOffset[i] = Convert.ToInt32(reader[idx].ToString()); idx++;
            }


            for (int i = 0; i < YJKMdlFloor.FloorNum; i++)
            {
                // Model floors that share a standard floor each get their own copy of the same
                // hole rows, told apart by the floor index in the encoded IDs.
                string connectSetStr = "Select COUNT(*) From WallHoleCalcData Where StdFlrID=" + YJKMdlFloor.StdFloorID[i].ToString();

                reader.Close();
                reader = sqlHelper.RunQuery(connectSetStr);
                reader.Read();
                int MdlWallHoleNum = Convert.ToInt32(reader[0].ToString());
                // A zero count leaves every per-floor array for this floor null.
                if (MdlWallHoleNum == 0)
                    continue;

                wh.MdlWallHoleID[i] = new long[MdlWallHoleNum];
                wh.MdlHoleTypeID[i] = new long[MdlWallHoleNum];
                wh.MdlGridID[i] = new long[MdlWallHoleNum];
                wh.MdlWallHoleDis[i] = new int[MdlWallHoleNum];
                wh.MdlWallBottomOff[i] = new int[MdlWallHoleNum];

                wh.StartBottomLoc[i] = new Point[MdlWallHoleNum];
                wh.EndBottomLoc[i] = new Point[MdlWallHoleNum];
                wh.StartTopLoc[i] = new Point[MdlWallHoleNum];
                wh.EndTopLoc[i] = new Point[MdlWallHoleNum];

                connectSetStr = "Select * From WallHoleCalcData Where StdFlrID=" + YJKMdlFloor.StdFloorID[i].ToString();

                reader.Close();
                reader = sqlHelper.RunQuery(connectSetStr);
                for (int j = 0; j < MdlWallHoleNum; j++)
                {
                    reader.Read();
                    int idx = 0;
                    // Example: hole ID 57 on model floor 3 becomes 57003. The grid ID below is
                    // encoded the same way, so the grid comparison only matches grid entries
                    // stored in this encoded form.
                    wh.MdlWallHoleID[i][j] = Convert.ToInt64(reader[idx].ToString()) * 1000 + i; idx++;//WindowID
                    // The StdFlrID and WallHoleNo columns are skipped, so the column order here
                    // must match the table.
                    idx++;//StdFlrID
                    idx++;//WallHoleNo
                    wh.MdlHoleTypeID[i][j] = Convert.ToInt32(reader[idx].ToString()); idx++;//WallHoleTypeID
                    wh.MdlGridID[i][j] = Convert.ToInt64(reader[idx].ToString()) * 1000 + i; idx++;//GridID
                    wh.MdlWallHoleDis[i][j] = Convert.ToInt32(reader[idx].ToString()); idx++;//DistanceOnGrid
                    wh.MdlWallBottomOff[i][j] = Convert.ToInt32(reader[idx].ToString()); idx++;//BottomHOffset

                    // If no hole type has this ID, the width and height stay 0 and the hole
                    // collapses to a line or point. If several types match, the last one wins.
                    int Wallholetypew = 0;
                    int Wallholetypeh = 0;
                    for (int k = 0; k < YJKWallHoleType.WallHoleTypeNum; k++)
                    {
                        if (wh.MdlHoleTypeID[i][j] == YJKWallHoleType.WallHoleTypeID[k])
                        {
                            Wallholetypew = YJKWallHoleType.WallHoleTypeB[k];
                            Wallholetypeh = YJKWallHoleType.WallHoleTypeH[k];
                        }
                    }
                    //遍历网格
                    for (int k = 0; k < YJKGrid.MdlGridID[i].Length; ++k)
                    {
                        // Only the first grid with a matching ID is used, because of the break at
                        // the end of this block. A hole with no matching grid keeps null corner
                        // points.
                        if (wh.MdlGridID[i][j] == YJKGrid.MdlGridID[i][k])
                        {
                            Point StartCenter = new Point(YJKGrid.MdlStartLoc[i][k]);
                            Point EndCenter = new Point(YJKGrid.MdlEndLoc[i][k]);
                            // Both ends are lowered by the model floor's height, so the hole's z
                            // values are measured from grid z minus floor height.
                            StartCenter.z -= YJKMdlFloor.Height[i];
                            EndCenter.z -= YJKMdlFloor.Height[i];
                            Point MidCenter = (StartCenter + EndCenter) / 2;
                            double WallGridDeltaX = EndCenter.x - StartCenter.x;
                            double WallGridDeltaY = EndCenter.y - StartCenter.y;
                            // The length is truncated to an integer. The two ratios that follow
                            // are the x and y parts of the unit direction from start to end. A
                            // zero-length grid leaves both at 0, so every offset below has no
                            // effect.
                            int WallGridLength = (int)Math.Sqrt(WallGridDeltaX * WallGridDeltaX + WallGridDeltaY * WallGridDeltaY);
                            double WallSinCos = 0;
                            double WallCosCos = 0;
                            if (WallGridLength != 0)
                            {
                                WallSinCos = WallGridDeltaX / WallGridLength;
                                WallCosCos = WallGridDeltaY / WallGridLength;
                            }

                            // A negative distance is measured back from the grid end. Example:
                            // grid (0,0) to (6000,0), distance -1000, width 1500: End.x becomes
                            // 5000 and Start.x becomes 3500.
                            if (wh.MdlWallHoleDis[i][j] < 0)//距终点
                            {
                                EndCenter.x += wh.MdlWallHoleDis[i][j] * WallSinCos;
                                EndCenter.y += wh.MdlWallHoleDis[i][j] * WallCosCos;
                                StartCenter.x = EndCenter.x - Wallholetypew * WallSinCos;
                                StartCenter.y = EndCenter.y - Wallholetypew * WallCosCos;
                            }
                            else if (wh.MdlWallHoleDis[i][j] == 0)//中点
                            {
                                // A zero distance centres the hole on the grid midpoint. Here the
                                // start corner lies toward the grid end. Example: midpoint x 3000
                                // and width 1500 give Start.x 3750 and End.x 2250.
                                StartCenter.x = MidCenter.x + Wallholetypew * WallSinCos / 2;
                                StartCenter.y = MidCenter.y + Wallholetypew * WallCosCos / 2;
                                EndCenter.x = MidCenter.x - Wallholetypew * WallSinCos / 2;
                                EndCenter.y = MidCenter.y - Wallholetypew * WallCosCos / 2;
                            }
                            else //(DistanceOnGrid > 0) 距起点
                            {
                                // A positive distance is measured from the grid start. Example:
                                // distance 1000 and width 1500 give Start.x 1000 and End.x 2500.
                                StartCenter.x += wh.MdlWallHoleDis[i][j] * WallSinCos;
                                StartCenter.y += wh.MdlWallHoleDis[i][j] * WallCosCos;
                                EndCenter.x = StartCenter.x + Wallholetypew * WallSinCos;
                                EndCenter.y = StartCenter.y + Wallholetypew * WallCosCos;
                            }
                            // The bottom corners are the plan points raised by the bottom offset.
                            // The top corners below add the type height to the bottom corners.
                            wh.StartBottomLoc[i][j] = new Point(StartCenter);
                            wh.StartBottomLoc[i][j].z += wh.MdlWallBottomOff[i][j];
                            wh.EndBottomLoc[i][j] = new Point(EndCenter);
                            wh.EndBottomLoc[i][j].z += wh.MdlWallBottomOff[i][j];

                            wh.StartTopLoc[i][j] = new Point(wh.StartBottomLoc[i][j]);
                            wh.StartTopLoc[i][j].z += Wallholetypeh;
                            wh.EndTopLoc[i][j] = new Point(wh.EndBottomLoc[i][j]);
                            wh.EndTopLoc[i][j].z += Wallholetypeh;

                            break;
                        }
                    }
                }
            }
            reader.Close();
        }

        /// <summary>
        /// For each wall, finds the holes on the same floor whose encoded grid ID equals the wall's
        /// grid ID. It records the hole's plan extent as signed fractions of the wall length,
        /// measured from the wall start, and its vertical extent as fractions of the wall height,
        /// measured from the wall bottom.
        /// </summary>
        public void UpdateWallHoleToWall()
        {
            if (YJKWall.MdlWallID == null)
            {
                return;
            }

            // These arrays are reallocated on every call, so values from an earlier run are
            // discarded.
            YJKWall.MdlWallHoleNum = new int[YJKWall.MdlWallID.Length][];
            YJKWall.StPRelativeDis = new double[YJKWall.MdlWallID.Length][];
            YJKWall.EndPRalativeDis = new double[YJKWall.MdlWallID.Length][];
            YJKWall.BottomRelativeDis = new double[YJKWall.MdlWallID.Length][];
            YJKWall.TopRelativeDis = new double[YJKWall.MdlWallID.Length][];
            for (int i = 0; i < YJKWall.MdlWallID.Length; i++)
            {
                if (YJKWall.MdlWallID[i] != null)
                {
                    YJKWall.MdlWallHoleNum[i] = new int[YJKWall.MdlWallID[i].Length];
                    YJKWall.StPRelativeDis[i] = new double[YJKWall.MdlWallID[i].Length];
                    YJKWall.EndPRalativeDis[i] = new double[YJKWall.MdlWallID[i].Length];
                    YJKWall.BottomRelativeDis[i] = new double[YJKWall.MdlWallID[i].Length];
                    YJKWall.TopRelativeDis[i] = new double[YJKWall.MdlWallID[i].Length];

                    for (int j = 0; j < YJKWall.MdlWallID[i].Length; j++)
                    {
                        // Walls with no hole on their grid keep zero in all five arrays.
                        YJKWall.MdlWallHoleNum[i][j] = 0;
                        YJKWall.StPRelativeDis[i][j] = 0;
                        YJKWall.EndPRalativeDis[i][j] = 0;
                        YJKWall.BottomRelativeDis[i][j] = 0;
                        YJKWall.TopRelativeDis[i][j] = 0;
                    }

                    for (int j = 0; j < YJKWall.MdlWallID[i].Length; j++)
                    {
                        if (YJKWallHole.MdlWallHoleID[i] != null)
                        {
                            for (int k = 0; k < YJKWallHole.MdlWallHoleID[i].Length; k++)
                            {
                                if (YJKWall.MdlGridID[i][j] == YJKWallHole.MdlGridID[i][k])
                                {
                                    // This is a flag, not a count. With several holes on one grid
                                    // it stays 1, and the ratios of the last matching hole remain.
                                    YJKWall.MdlWallHoleNum[i][j] = 1;
                                    double dblWallLength = YJKWall.MdlWallLength[i][j];
                                    // The height is the wall's top start z minus its bottom start
                                    // z. It is the divisor for the vertical ratios.
                                    double dblWallHeight = YJKWall.MdlWallStartLoc[i][j].z - YJKWall.MdlBottomWallStartLoc[i][j].z;

                                    Point StartBottomLoc = new Point(YJKWall.MdlWallStartLoc[i][j]);
                                    Point EndBottomLoc = new Point(YJKWall.MdlWallEndLoc[i][j]);
                                    Point StartTopLoc = new Point(YJKWallHole.StartTopLoc[i][k]);
                                    Point EndTopLoc = new Point(YJKWallHole.EndTopLoc[i][k]);
                                    // All four points are flattened to z = 0, so the offsets below
                                    // are plan distances only.
                                    StartBottomLoc.z = 0;
                                    EndBottomLoc.z = 0;
                                    StartTopLoc.z = 0;
                                    EndTopLoc.z = 0;


                                    Point dirWallVector = EndBottomLoc - StartBottomLoc;
                                    // The offsets are distances from the wall start to the hole's
                                    // top corners. A corner that lies behind the start, with a
                                    // negative dot product with the wall direction, gets a
                                    // negative sign. Example: wall (0,0) to (6000,0) of length
                                    // 6000 and corners at x 1000 and 2500 give 0.1667 and 0.4167.
                                    double StartOffValue = (StartBottomLoc - StartTopLoc).Length;
                                    double EndOffValue = (StartBottomLoc - EndTopLoc).Length;
                                    if ((StartTopLoc - StartBottomLoc).x * dirWallVector.x + (StartTopLoc - StartBottomLoc).y * dirWallVector.y < 0)
                                        StartOffValue *= -1;
                                    if ((EndTopLoc - StartBottomLoc).x * dirWallVector.x + (EndTopLoc - StartBottomLoc).y * dirWallVector.y < 0)
                                        EndOffValue *= -1;
                                    // Example: wall bottom z 0, wall height 3000, hole bottom 900
                                    // and hole top 2400 give ratios of 0.3 and 0.8.
                                    double BottomOffValue = (YJKWallHole.StartBottomLoc[i][k].z - YJKWall.MdlBottomWallStartLoc[i][j].z);
                                    double TopOffValue = (YJKWallHole.StartTopLoc[i][k].z - YJKWall.MdlBottomWallStartLoc[i][j].z);
                                    YJKWall.StPRelativeDis[i][j] = 1;
                                    YJKWall.StPRelativeDis[i][j] = StartOffValue / dblWallLength;
                                    YJKWall.EndPRalativeDis[i][j] = EndOffValue / dblWallLength;
                                    YJKWall.BottomRelativeDis[i][j] = BottomOffValue / dblWallHeight;
                                    YJKWall.TopRelativeDis[i][j] = TopOffValue / dblWallHeight;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills YJKBeamType with one entry per beam section. The columns are read in the order ID,
        /// number, name, material, kind and parameter string. GetSectPara runs only after every row
        /// is stored.
        /// </summary>
        public void ReadPretblBeamSect()
        {
            int BeamTypeNum = sqlHelper.QueryInt(BeamSectSql);
            using SQLiteDataReader reader = sqlHelper.RunPrefixedQuery(BeamSectSql);

            YJKBeamType.BeamTypeNum = BeamTypeNum;
            YJKBeamType.BeamTypeID = new long[BeamTypeNum];
            YJKBeamType.BeamTypeNo = new int[BeamTypeNum];
            YJKBeamType.BeamTypeName = new string[BeamTypeNum];
            YJKBeamType.BeamTypeMat = new int[BeamTypeNum];
            YJKBeamType.BeamTypeKind = new int[BeamTypeNum];
            YJKBeamType.BeamTypePara = new string[BeamTypeNum];

            // The loop stops at the end of the reader or at the counted size. Entries past the
            // last row read keep default values.
            for (int i = 0; reader.Read() && i < BeamTypeNum; ++i)
            {
                int idx = 0;
                YJKBeamType.BeamTypeID[i] = Convert.ToInt32(reader[idx].ToString()); idx++;
                YJKBeamType.BeamTypeNo[i] = Convert.ToInt32(reader[idx].ToString()); idx++;
                YJKBeamType.BeamTypeName[i] = (reader[idx].ToString()); idx++;
                YJKBeamType.BeamTypeMat[i] = Convert.ToInt32(reader[idx].ToString()); idx++;
                YJKBeamType.BeamTypeKind[i] = Convert.ToInt32(reader[idx].ToString()); idx++;
                YJKBeamType.BeamTypePara[i] = (reader[idx].ToString()); idx++;
            }

            YJKBeamType.GetSectPara();
        }

        /// <summary>
        /// Reads the standard-floor beam rows into flat arrays. It then rebuilds every model
        /// floor's beams from BeamSegCalcData. Each beam gets the floor's concrete grade and rebar
        /// strengths, its section's SIM index, its end IDs and positions from the matching grid,
        /// its eccentricity shift, its end z offsets and its rotation.
        /// </summary>
        public void ReadPretblBeamSeg()
        {
            int BeamNum = sqlHelper.QueryInt(BeamSegSql);
            SQLiteDataReader reader = sqlHelper.RunPrefixedQuery(BeamSegSql);
            #region
            YJKBeam.BeamNum = BeamNum;
            YJKBeam.BeamID = new long[BeamNum];
            YJKBeam.BeamNo = new int[BeamNum];
            YJKBeam.StdFlrID = new long[BeamNum];
            YJKBeam.BeamTypeID = new long[BeamNum];
            YJKBeam.GridID = new long[BeamNum];
            YJKBeam.Ecc = new int[BeamNum];
            YJKBeam.StartZOffset = new int[BeamNum];
            YJKBeam.EndZOffset = new int[BeamNum];
            YJKBeam.Rotation = new double[BeamNum];


            for (int i = 0; reader.Read() && i < BeamNum; ++i)
            {
                int idx = 0;
                YJKBeam.BeamID[i] = Convert.ToInt32(reader[idx].ToString()); idx++;
                YJKBeam.BeamNo[i] = Convert.ToInt32(reader[idx].ToString()); idx++;
                YJKBeam.StdFlrID[i] = Convert.ToInt32(reader[idx].ToString()); idx++;
                YJKBeam.BeamTypeID[i] = Convert.ToInt32(reader[idx].ToString()); idx++;
                YJKBeam.GridID[i] = Convert.ToInt32(reader[idx].ToString()); idx++;
                YJKBeam.Ecc[i] = Convert.ToInt32(reader[idx].ToString()); idx++;
                YJKBeam.StartZOffset[i] = Convert.ToInt32(reader[idx].ToString()); idx++;
                YJKBeam.EndZOffset[i] = Convert.ToInt32(reader[idx].ToString()); idx++;
                // If the rotation value does not parse, the entry stays 0 and the exception is
                // swallowed.
                try
                {
                    YJKBeam.Rotation[i] = Convert.ToDouble(reader[idx].ToString()); idx++;
                }
                catch
                {

                }

            }

            #endregion

            // One slot per model floor. Floors whose standard floor has no beams keep null slots.
            YJKBeam.MdlBeamStartLoc = new Point[YJKMdlFloor.FloorNum][];
            YJKBeam.MdlBeamEndLoc = new Point[YJKMdlFloor.FloorNum][];
            YJKBeam.MdlBeamRot = new double[YJKMdlFloor.FloorNum][];

            YJKBeam.MdlBeamID = new long[YJKMdlFloor.FloorNum][];
            YJKBeam.MdlBeamMaxAsm = new double[YJKMdlFloor.FloorNum][];

            YJKBeam.MdlBeamTypeID = new long[YJKMdlFloor.FloorNum][];
            YJKBeam.SIMTypeIndex = new int[YJKMdlFloor.FloorNum][];

            YJKBeam.MdlGridID = new long[YJKMdlFloor.FloorNum][];

            YJKBeam.MdlBeamStartID = new long[YJKMdlFloor.FloorNum][];
            YJKBeam.MdlBeamEndID = new long[YJKMdlFloor.FloorNum][];
            YJKBeam.SIMStartIndex = new int[YJKMdlFloor.FloorNum][];
            YJKBeam.SIMEndIndex = new int[YJKMdlFloor.FloorNum][];


            YJKBeam.MdlIsArc = new int[YJKMdlFloor.FloorNum][];
            YJKBeam.MdlRise = new double[YJKMdlFloor.FloorNum][];

            YJKBeam.MdlFy = new int[YJKMdlFloor.FloorNum][];
            YJKBeam.MdlFyv = new int[YJKMdlFloor.FloorNum][];
            YJKBeam.MdlRcc = new int[YJKMdlFloor.FloorNum][];

            for (int i = 0; i < YJKMdlFloor.FloorNum; i++)
            {
                if (i < YJKMdlFloor.FloorNum)
                {
                    string connectSetStr = "Select COUNT(*) From BeamSegCalcData Where StdFlrID=" + YJKMdlFloor.StdFloorID[i].ToString();

                    reader.Close();
                    reader = sqlHelper.RunQuery(connectSetStr);
                    reader.Read();
                    int MdlBeamNum = Convert.ToInt32(reader[0].ToString());
                    if (MdlBeamNum == 0)
                        continue;
                    YJKBeam.MdlBeamID[i] = new long[MdlBeamNum];
                    YJKBeam.MdlBeamMaxAsm[i] = new double[MdlBeamNum];
                    YJKBeam.MdlGridID[i] = new long[MdlBeamNum];
                    YJKBeam.MdlBeamTypeID[i] = new long[MdlBeamNum];
                    YJKBeam.SIMTypeIndex[i] = new int[MdlBeamNum];

                    YJKBeam.MdlBeamStartID[i] = new long[MdlBeamNum];
                    YJKBeam.MdlBeamEndID[i] = new long[MdlBeamNum];
                    YJKBeam.SIMStartIndex[i] = new int[MdlBeamNum];
                    YJKBeam.SIMEndIndex[i] = new int[MdlBeamNum];

                    YJKBeam.MdlBeamRot[i] = new double[MdlBeamNum];
                    YJKBeam.MdlBeamStartLoc[i] = new Point[MdlBeamNum];
                    YJKBeam.MdlBeamEndLoc[i] = new Point[MdlBeamNum];

                    YJKBeam.MdlIsArc[i] = new int[MdlBeamNum];
                    YJKBeam.MdlRise[i] = new double[MdlBeamNum];

                    YJKBeam.MdlFy[i] = new int[MdlBeamNum];
                    YJKBeam.MdlFyv[i] = new int[MdlBeamNum];
                    YJKBeam.MdlRcc[i] = new int[MdlBeamNum];

                    int MdlBeamFy = 0;
                    int MdlBeamFyv = 0;
                    int MdlBeamRcc = 0;
                    // The properties come from the standard floor whose FloorID equals this
                    // floor's StdFloorID, and the last match wins. With no match, all three stay
                    // 0.
                    for (int j = 0; j < YJKStdFloor.FloorID.Length; j++)
                    {
                        if (YJKStdFloor.FloorID[j] == YJKMdlFloor.StdFloorID[i])
                        {
                            MdlBeamRcc = YJKStdFloor.SingleStdFloor[j].BeamConcGrade;
                            MdlBeamFy = SectionConverter.GetRebarStrength(YJKStdFloor.SingleStdFloor[j].BeamLongRebarGrade);
                            MdlBeamFyv = SectionConverter.GetRebarStrength(YJKStdFloor.SingleStdFloor[j].BeamStirrupGrade);
                        }
                    }
                    // Every beam on the floor gets the same strengths and grade.
                    for (int j = 0; j < MdlBeamNum; j++)
                    {
                        YJKBeam.MdlFy[i][j] = MdlBeamFy;
                        YJKBeam.MdlFyv[i][j] = MdlBeamFyv;
                        YJKBeam.MdlRcc[i][j] = MdlBeamRcc;
                    }

                    //读取相应标准层的梁表得到计算模型层的梁表
                    #region
                    connectSetStr = "Select * From BeamSegCalcData Where StdFlrID=" + YJKMdlFloor.StdFloorID[i].ToString();
                    reader.Close();
                    reader = sqlHelper.RunQuery(connectSetStr);

                    for (int j = 0; j < MdlBeamNum; j++)
                    {
                        reader.Read();
                        int idx = 0;
                        // Encoded as raw ID * 1000 + floor index, as for wall holes. Example: beam
                        // 12 on floor 5 becomes 12005.
                        YJKBeam.MdlBeamID[i][j] = Convert.ToInt64(reader[idx].ToString()) * 1000 + i; idx++;//BeamID
                        idx++;//StdFlrID
                        idx++;//BeamNO
                        YJKBeam.MdlBeamTypeID[i][j] = Convert.ToInt64(reader[idx].ToString()); idx++;//Beamtype
                        // k runs to SIMIndex.Length but also indexes BeamTypeID, so the two arrays
                        // must be equally long. A beam whose type is not found keeps SIMTypeIndex
                        // 0.
                        for (int k = 0; k < YJKBeamType.SIMIndex.Length; k++)
                        {
                            if (YJKBeam.MdlBeamTypeID[i][j] == YJKBeamType.BeamTypeID[k])
                            {
                                YJKBeam.SIMTypeIndex[i][j] = YJKBeamType.SIMIndex[k];
                            }
                        }
                        YJKBeam.MdlGridID[i][j] = Convert.ToInt64(reader[idx].ToString()) * 1000 + i; idx++;//GridID
                                                                                                           //遍历梁网格
                        for (int k = 0; k < YJKGrid.MdlGridID[i].Length; ++k)
                        {
                            // The first grid with a matching ID supplies the beam's geometry. If
                            // none matches, the Ecc, z offset and rotation columns of this row are
                            // never read, and the beam's locations stay null.
                            if (YJKBeam.MdlGridID[i][j] == YJKGrid.MdlGridID[i][k])
                            {
                                YJKBeam.MdlBeamStartID[i][j] = YJKGrid.MdlStartPointID[i][k];
                                YJKBeam.MdlBeamEndID[i][j] = YJKGrid.MdlEndPointID[i][k];
                                YJKBeam.SIMStartIndex[i][j] = YJKGrid.SIMStartIndex[i][k];
                                YJKBeam.SIMEndIndex[i][j] = YJKGrid.SIMEndIndex[i][k];

                                YJKBeam.MdlBeamStartLoc[i][j] = new Point(YJKGrid.MdlStartLoc[i][k]);
                                YJKBeam.MdlBeamEndLoc[i][j] = new Point(YJKGrid.MdlEndLoc[i][k]);
                                YJKBeam.MdlRise[i][j] = (YJKGrid.MdlRise[i][k]);

                                // The sign of the grid rise is kept so that a rise recomputed
                                // after the eccentricity shift stays on the same side.
                                int dirFlg = 1;
                                if (YJKGrid.MdlRise[i][k] < 0)
                                {
                                    dirFlg = -1;
                                }

                                int Ecc = Convert.ToInt32(reader[idx].ToString()); idx++;//Ecc
                                //若有偏心距，计算偏心后梁端点坐标
                                if (Ecc != 0)
                                {
                                    //若为直梁，则仅将集中网格端点向外偏Ecc
                                    if (Math.Abs(YJKGrid.MdlRise[i][k]) < 0.001)
                                    {
                                        // For a straight beam, both ends move by Ecc along the
                                        // perpendicular to the unit beam direction. A negative Ecc
                                        // moves them the opposite way.
                                        Point EccVector = YJKBeam.MdlBeamEndLoc[i][j] - YJKBeam.MdlBeamStartLoc[i][j];
                                        Point.GetNormalizedVector(ref EccVector);
                                        Point EccPVector = Point.GetVertVector(EccVector);
                                        YJKBeam.MdlBeamStartLoc[i][j].x += Ecc * EccPVector.x;
                                        YJKBeam.MdlBeamStartLoc[i][j].y += Ecc * EccPVector.y;
                                        YJKBeam.MdlBeamEndLoc[i][j].x += Ecc * EccPVector.x;
                                        YJKBeam.MdlBeamEndLoc[i][j].y += Ecc * EccPVector.y;
                                    }
                                    //否则为弧梁，保持圆心不变
                                    else
                                    {
                                        // For an arc beam, each end moves by Ecc along its own
                                        // unit vector from the arc centre. The centre stays fixed
                                        // and the radius grows by Ecc.
                                        Point CenterP = YJKGrid.MdlCenterLoc[i][k];
                                        Point StartVector = YJKBeam.MdlBeamStartLoc[i][j] - CenterP;
                                        Point EndVector = YJKBeam.MdlBeamEndLoc[i][j] - CenterP;
                                        Point BeamVector = YJKBeam.MdlBeamEndLoc[i][j] - YJKBeam.MdlBeamStartLoc[i][j];
                                        Point.GetNormalizedVector(ref BeamVector);
                                        Point EccPVector = Point.GetVertVector(BeamVector);
                                        Point.GetNormalizedVector(ref StartVector);
                                        Point.GetNormalizedVector(ref EndVector);
                                        YJKBeam.MdlBeamStartLoc[i][j] += StartVector * Ecc;
                                        YJKBeam.MdlBeamEndLoc[i][j] += EndVector * Ecc;
                                        double dblRadius = (YJKBeam.MdlBeamStartLoc[i][j] - CenterP).Length;
                                        double dblChordLength = (YJKBeam.MdlBeamEndLoc[i][j] - YJKBeam.MdlBeamStartLoc[i][j]).Length;
                                        // The rise is recomputed as R - sqrt(R² - (c/2)²).
                                        // Example: radius 5000 and chord 6000 give 5000 - 4000 =
                                        // 1000, which is then signed by dirFlg.
                                        double dblRise = dblRadius - Math.Sqrt(dblRadius * dblRadius - dblChordLength / 2 * dblChordLength / 2);
                                        YJKBeam.MdlRise[i][j] = dblRise * dirFlg;
                                    }
                                }
                                //端点升高
                                YJKBeam.MdlBeamStartLoc[i][j].z += Convert.ToInt32(reader[idx].ToString()); idx++;//起始Z向偏移
                                YJKBeam.MdlBeamEndLoc[i][j].z += Convert.ToInt32(reader[idx].ToString()); idx++;//终止Z向偏移
                                try
                                {
                                    // The cast truncates toward zero, so 12.7 becomes 12. A value
                                    // that does not parse leaves 0.
                                    YJKBeam.MdlBeamRot[i][j] = (int)Convert.ToDouble(reader[idx].ToString()); idx++;//插入角度
                                }
                                catch
                                {

                                }
                                // The arc flag is copied from the grid unchanged, even when the
                                // eccentricity has changed the rise.
                                YJKBeam.MdlIsArc[i][j] = YJKGrid.MdlIsArc[i][k];
                                break;
                            }
                        }
                    }
                    #endregion
                }

            }
            // Closes the reader from the last query that ran. On floors with zero beams, that is
            // the COUNT reader.
            reader.Close();
        }
    }
}
