using System;
using System.Data;
using System.Data.SQLite;
using System.Runtime.CompilerServices;


namespace TORLAREL
{
    public partial class ReadYJK
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReadPretblGrid() 
        {
            int num1;
            num1 = sqlHelper.QueryInt(GridSql);
            SQLiteDataReader reader1 = sqlHelper.RunPrefixedQuery(GridSql);
            int num10 = 0;
            // The first pass only counts rows whose third column is not -1, so the arrays are
            // sized to the filtered set. The count from QueryInt is thrown away. The second pass
            // must use the same filter, or rows would be written into the wrong slots.
            while (reader1.Read()) if (Convert.ToInt32(reader1[2]
                .ToString()) != -1)
            {
                ++num10;
            }
            num1 = num10;
            reader1.Close();

            #region 读取总轴网信息
            this.YJKGrid.GridNum = num1;
            this.YJKGrid.GridID = new long[this.YJKGrid.GridNum];
            this.YJKGrid.GridNo = new int[this.YJKGrid.GridNum];
            this.YJKGrid.StdFlrID = new long[this.YJKGrid.GridNum];
            this.YJKGrid.StartPointID = new long[this.YJKGrid.GridNum];
            this.YJKGrid.EndPointID = new long[this.YJKGrid.GridNum];
            this.YJKGrid.AxisID = new long[this.YJKGrid.GridNum];
            this.YJKGrid.IsArc = new int[this.YJKGrid.GridNum];
            this.YJKGrid.CenterID = new long[this.YJKGrid.GridNum];
            this.YJKGrid.MdlGridID = new long[this.YJKMdlFloor.FloorNum][];
            this.YJKGrid.MdlAxisID = new long[this.YJKMdlFloor.FloorNum][];
            this.YJKGrid.MdlStartPointID = new long[this.YJKMdlFloor.FloorNum][];
            this.YJKGrid.MdlEndPointID = new long[this.YJKMdlFloor.FloorNum][];
            this.YJKGrid.SIMStartIndex = new int[this.YJKMdlFloor.FloorNum][];
            this.YJKGrid.SIMEndIndex = new int[this.YJKMdlFloor.FloorNum][];
            this.YJKGrid.MdlStartLoc = new Point[this.YJKMdlFloor.FloorNum][];
            this.YJKGrid.MdlEndLoc = new Point[this.YJKMdlFloor.FloorNum][];
            this.YJKGrid.MdlIsArc = new int[this.YJKMdlFloor.FloorNum][];
            this.YJKGrid.MdlCenterPointID = new long[this.YJKMdlFloor.FloorNum][];
            this.YJKGrid.MdlCenterLoc = new Point[this.YJKMdlFloor.FloorNum][];
            this.YJKGrid.MdlRise = new double[this.YJKMdlFloor.FloorNum][];
            int gridIndex = 0;
            var reader2 = sqlHelper.RunPrefixedQuery(GridSql);
            // This re-runs the same query. Stopping at num1 keeps gridIndex in bounds if the row
            // set has changed between the two passes.
            while (reader2.Read() && gridIndex < num1)
            {
                if (Convert.ToInt32(((IDataRecord)reader2)[2].ToString()) !=
                    -1)
                {
                    var num2 = 0;
                    this.YJKGrid.GridID[gridIndex] = Convert.ToInt32(((IDataRecord)reader2)[num2].ToString());
                    ++num2;
                    this.YJKGrid.GridNo[gridIndex] = Convert.ToInt32(((IDataRecord)reader2)[num2].ToString());
                    ++num2;
                    this.YJKGrid.StdFlrID[gridIndex] = Convert.ToInt32(((IDataRecord)reader2)[num2].ToString());
                    ++num2;
                    this.YJKGrid.StartPointID[gridIndex] = Convert.ToInt32(((IDataRecord)reader2)[num2].ToString());
                    ++num2;
                    this.YJKGrid.EndPointID[gridIndex] = Convert.ToInt32(((IDataRecord)reader2)[num2].ToString());
                    ++num2;
                    this.YJKGrid.AxisID[gridIndex] = Convert.ToInt32(((IDataRecord)reader2)[num2].ToString());
                    // The first matching axis decides IsArc. CenterID is set only for arcs and
                    // otherwise stays 0.
                    for (var index2 = 0; index2 < this.YJKAxis.AxisID.Length; ++index2)
                    {
                        if (this.YJKGrid.AxisID[gridIndex] == this.YJKAxis.AxisID[index2])
                        {
                            this.YJKGrid.IsArc[gridIndex] = this.YJKAxis.IsArc[index2];
                            if (this.YJKGrid.IsArc[gridIndex] == 1)
                            {
                                this.YJKGrid.CenterID[gridIndex] = this.YJKAxis.StartPointID[index2];
                                break;
                            }

                            break;
                        }
                    }

                    ++gridIndex;
                }
            }
            reader2.Close();

            #endregion
            #region 用楼层编号查找对应楼的轴网信息

            for (var stdFloorsIndex = 0; stdFloorsIndex < this.YJKMdlFloor.FloorNum; ++stdFloorsIndex)
            {
                var sql = TextResources.StringTable.DecodeLookup(7302) +
                          this.YJKMdlFloor.StdFloorID[stdFloorsIndex].ToString();
                var reader3 = sqlHelper.RunQuery(sql);
                // A COUNT-style query is expected to return exactly one row. When the count is 0,
                // the per-floor arrays for this floor stay null, so any reader of Mdl* arrays must
                // check for null.
                reader3.Read();
                var num2 = Convert.ToInt32(((IDataRecord)reader3)[0].ToString());
                reader3.Close();

                if (num2 != 0)
                {
                    this.YJKGrid.MdlGridID[stdFloorsIndex] = new long[num2];
                    this.YJKGrid.MdlAxisID[stdFloorsIndex] = new long[num2];
                    this.YJKGrid.MdlStartPointID[stdFloorsIndex] = new long[num2];
                    this.YJKGrid.MdlEndPointID[stdFloorsIndex] = new long[num2];
                    this.YJKGrid.SIMStartIndex[stdFloorsIndex] = new int[num2];
                    this.YJKGrid.SIMEndIndex[stdFloorsIndex] = new int[num2];
                    this.YJKGrid.MdlStartLoc[stdFloorsIndex] = new Point[num2];
                    this.YJKGrid.MdlEndLoc[stdFloorsIndex] = new Point[num2];
                    this.YJKGrid.MdlIsArc[stdFloorsIndex] = new int[num2];
                    this.YJKGrid.MdlCenterPointID[stdFloorsIndex] = new long[num2];
                    this.YJKGrid.MdlCenterLoc[stdFloorsIndex] = new Point[num2];
                    this.YJKGrid.MdlRise[stdFloorsIndex] = new double[num2];
                    var sql2 =
                        TextResources.StringTable.DecodeLookup(7398) +
                        this.YJKMdlFloor.StdFloorID[stdFloorsIndex].ToString();
                    var reader4 = sqlHelper.RunQuery(sql2);
                    // Read is called once per counted row without checking its result. If the
                    // second query returns fewer rows than the count, the field reads will fail.
                    for (var index1 = 0; index1 < num2; ++index1)
                    {
                        reader4.Read();
                        // Model IDs are made unique per floor by multiplying the database ID by
                        // 1000 and adding a floor offset. This only stays collision-free while
                        // there are fewer than 1000 floors. Grid IDs add stdFloorsIndex, but point
                        // IDs add stdFloorsIndex + 1, so the two schemes are offset by one.
                        this.YJKGrid.MdlGridID[stdFloorsIndex][index1] =
                            Convert.ToInt64(((IDataRecord)reader4)[0].ToString()) * 1000L +
                            (long)stdFloorsIndex;
                        // The point IDs use the stdFloorsIndex + 1 suffix because they are matched
                        // against node slot stdFloorsIndex + 1 below. For example, point 7 on
                        // index 0 becomes 7001.
                        this.YJKGrid.MdlStartPointID[stdFloorsIndex][index1] =
                            Convert.ToInt64(((IDataRecord)reader4)[3].ToString()) * 1000L + stdFloorsIndex + 1L;
                        this.YJKGrid.MdlEndPointID[stdFloorsIndex][index1] =
                            Convert.ToInt64(((IDataRecord)reader4)[4].ToString()) * 1000L + stdFloorsIndex + 1L;
                        this.YJKGrid.MdlAxisID[stdFloorsIndex][index1] =
                            Convert.ToInt64(((IDataRecord)reader4)[5].ToString());
                        // Nodes are read from slot stdFloorsIndex + 1, so YJKNode.MdlNodeID
                        // must have FloorNum + 1 entries. If no node matches, MdlStartLoc keeps
                        // its default Point and SIMStartIndex stays 0.
                        for (var index2 = 0; index2 < this.YJKNode.MdlNodeID[stdFloorsIndex + 1].Length; ++index2)
                        {
                            if (this.YJKGrid.MdlStartPointID[stdFloorsIndex][index1] ==
                                this.YJKNode.MdlNodeID[stdFloorsIndex + 1][index2])
                            {
                                this.YJKGrid.MdlStartLoc[stdFloorsIndex][index1] =
                                    new Point(this.YJKNode.MdlNodeLoc[stdFloorsIndex + 1][index2]);
                                this.YJKGrid.SIMStartIndex[stdFloorsIndex][index1] =
                                    this.YJKNode.SIMIndex[stdFloorsIndex + 1][index2];
                                break;
                            }
                        }

                        for (var index2 = 0; index2 < this.YJKNode.MdlNodeID[stdFloorsIndex + 1].Length; ++index2)
                        {
                            if (this.YJKGrid.MdlEndPointID[stdFloorsIndex][index1] ==
                                this.YJKNode.MdlNodeID[stdFloorsIndex + 1][index2])
                            {
                                this.YJKGrid.MdlEndLoc[stdFloorsIndex][index1] =
                                    new Point(this.YJKNode.MdlNodeLoc[stdFloorsIndex + 1][index2]);
                                this.YJKGrid.SIMEndIndex[stdFloorsIndex][index1] =
                                    this.YJKNode.SIMIndex[stdFloorsIndex + 1][index2];
                                break;
                            }
                        }
                        for (var index2 = 0; index2 < this.YJKAxis.AxisID.Length; ++index2)
                        {
                            if (this.YJKGrid.MdlAxisID[stdFloorsIndex][index1] ==
                                this.YJKAxis.AxisID[index2])
                            {
                                this.YJKGrid.MdlIsArc[stdFloorsIndex][index1] = this.YJKAxis.IsArc[index2];
                                if (this.YJKGrid.MdlIsArc[stdFloorsIndex][index1] == 1)
                                {
                                    // Center nodes are looked up under the negated axis start
                                    // point ID, scaled by 1000 with the floor offset added. For
                                    // example, start point 12 on stdFloorsIndex 0 gives -12001.
                                    // This has to match how those center nodes were keyed in
                                    // YJKNode.MdlNodeID.
                                    this.YJKGrid.MdlCenterPointID[stdFloorsIndex][index1] =
                                        this.YJKAxis.StartPointID[index2] * -1L * 1000L + stdFloorsIndex + 1L;
                                    for (var index3 = 0;
                                         index3 < this.YJKNode.MdlNodeID[stdFloorsIndex + 1].Length;
                                         ++index3)
                                    {
                                        if (this.YJKGrid.MdlCenterPointID[stdFloorsIndex][index1] ==
                                            this.YJKNode.MdlNodeID[stdFloorsIndex + 1][index3])
                                        {
                                            this.YJKGrid.MdlCenterLoc[stdFloorsIndex][index1] =
                                                new Point(this.YJKNode.MdlNodeLoc[stdFloorsIndex + 1][index3]);
                                            break;
                                        }
                                    }

                                    var num3 =
                                        Math.Sqrt(
                                            Math.Pow(
                                                this.YJKGrid.MdlStartLoc[stdFloorsIndex][index1].x -
                                                this.YJKGrid.MdlCenterLoc[stdFloorsIndex][index1].x, 2.0) +
                                            Math.Pow(
                                                this.YJKGrid.MdlStartLoc[stdFloorsIndex][index1].y -
                                                this.YJKGrid.MdlCenterLoc[stdFloorsIndex][index1].y, 2.0));
                                    var num4 =
                                        Math.Sqrt(
                                            Math.Pow(
                                                this.YJKGrid.MdlStartLoc[stdFloorsIndex][index1].x -
                                                this.YJKGrid.MdlEndLoc[stdFloorsIndex][index1].x, 2.0) +
                                            Math.Pow(
                                                this.YJKGrid.MdlStartLoc[stdFloorsIndex][index1].y -
                                                this.YJKGrid.MdlEndLoc[stdFloorsIndex][index1].y, 2.0));
                                    // Sagitta of the arc: with radius r (num3) and chord c (num4),
                                    // the rise is r - sqrt(r² - c²/4). For r = 5000 and c = 6000:
                                    // sqrt(25000000 - 9000000) = 4000, so the rise is 1000. If the
                                    // chord is longer than twice the radius, the root is NaN and
                                    // that NaN becomes the rise.
                                    var num5 = Math.Sqrt(num3 * num3 - num4 * num4 / 4.0);
                                    this.YJKGrid.MdlRise[stdFloorsIndex][index1] = num3 - num5;
                                    var x1 = this.YJKGrid.MdlEndLoc[stdFloorsIndex][index1].x -
                                             this.YJKGrid.MdlStartLoc[stdFloorsIndex][index1].x;
                                    var num6 = this.YJKGrid.MdlEndLoc[stdFloorsIndex][index1].y -
                                               this.YJKGrid.MdlStartLoc[stdFloorsIndex][index1].y;
                                    var x2 = this.YJKGrid.MdlCenterLoc[stdFloorsIndex][index1].x -
                                             this.YJKGrid.MdlStartLoc[stdFloorsIndex][index1].x;
                                    var num7 = this.YJKGrid.MdlCenterLoc[stdFloorsIndex][index1].y -
                                               this.YJKGrid.MdlStartLoc[stdFloorsIndex][index1].y;
                                    // The sign of this 2D cross product (chord × start-to-center)
                                    // tells which side of the chord the center lies on. When the
                                    // center is to the left (positive), the rise is negated, so
                                    // the sign of MdlRise carries the arc direction. Later wall
                                    // code reads only that sign.
                                    if (x1 * num7 - num6 * x2 > 0.0)
                                    {
                                        this.YJKGrid.MdlRise[stdFloorsIndex][index1] *= -1.0;
                                    }

                                    break;
                                }

                                // A straight axis (IsArc other than 1) always gets a rise of
                                // exactly 0. Wall code then treats any rise under 0.001 as
                                // straight.
                                this.YJKGrid.MdlRise[stdFloorsIndex][index1] = 0.0;
                                break;
                            }
                        }
                    }
                    reader4.Close();
                }
            }

            #endregion
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReadPretblWallSect() 
        {
            // Unlike the grid reader, no rows are filtered out here. The array size comes from
            // QueryInt, and the loop stops at that count even if the query returns more rows.
            var source = sqlHelper.QueryInt(WallSectSql);

            #region Read WallSection

            var reader2 = sqlHelper.RunPrefixedQuery(WallSectSql);
            this.YJKWallType.WallTypeNum = source;
            this.YJKWallType.WallTypeID = new long[this.YJKWallType.WallTypeNum];
            this.YJKWallType.WallTypeNo = new int[this.YJKWallType.WallTypeNum];
            this.YJKWallType.WallTypeMat = new int[this.YJKWallType.WallTypeNum];
            this.YJKWallType.WallTypeKind = new int[this.YJKWallType.WallTypeNum];
            this.YJKWallType.WallTypeB = new int[this.YJKWallType.WallTypeNum];
            this.YJKWallType.WallTypeH = new int[this.YJKWallType.WallTypeNum];
            var num = 0;

            while (reader2.Read() && num < source)
            {
                var index = 0;
                this.YJKWallType.WallTypeID[num] = Convert.ToInt32(((IDataRecord)reader2)[index].ToString());
                ++index;
                this.YJKWallType.WallTypeNo[num] = Convert.ToInt32(((IDataRecord)reader2)[index].ToString());
                ++index;
                this.YJKWallType.WallTypeMat[num] = Convert.ToInt32(((IDataRecord)reader2)[index].ToString());
                ++index;
                this.YJKWallType.WallTypeKind[num] = Convert.ToInt32(((IDataRecord)reader2)[index].ToString());
                ++index;
                this.YJKWallType.WallTypeB[num] = Convert.ToInt32(((IDataRecord)reader2)[index].ToString());
                ++index;
                this.YJKWallType.WallTypeH[num] = Convert.ToInt32(((IDataRecord)reader2)[index].ToString());
                ++num;
            }
            reader2.Close();

            #endregion
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReadPretblWallSeg() 
        {
            var source = sqlHelper.QueryInt(WallSegSql);
            var reader1 = sqlHelper.RunPrefixedQuery(WallSegSql);
            this.YJKWall.WallNum = source;
            this.YJKWall.WallID = new long[this.YJKWall.WallNum];
            this.YJKWall.WallNo = new int[this.YJKWall.WallNum];
            this.YJKWall.StdFlrID = new long[this.YJKWall.WallNum];
            this.YJKWall.WallTypeID = new long[this.YJKWall.WallNum];
            this.YJKWall.GridID = new long[this.YJKWall.WallNum];
            this.YJKWall.WallOffset = new int[this.YJKWall.WallNum];
            this.YJKWall.WallStartTopZOff = new int[this.YJKWall.WallNum];
            this.YJKWall.WallEndTopZOff = new int[this.YJKWall.WallNum];
            this.YJKWall.WallBottomZOff = new int[this.YJKWall.WallNum];
            this.YJKWall.WallIsSlop = new int[this.YJKWall.WallNum];
            this.YJKWall.WallBottomOffset = new double[this.YJKWall.WallNum];
            this.YJKWall.WallStartExtend = new double[this.YJKWall.WallNum];
            this.YJKWall.WallEndExtend = new double[this.YJKWall.WallNum];
            this.YJKWall.MdlWallID = new long[this.YJKMdlFloor.FloorNum][];
            this.YJKWall.MdlGridID = new long[this.YJKMdlFloor.FloorNum][];
            this.YJKWall.MdlWallOffSet = new int[this.YJKMdlFloor.FloorNum][];
            this.YJKWall.MdlWallTypeID = new long[this.YJKMdlFloor.FloorNum][];
            this.YJKWall.SIMTypeIndex = new int[this.YJKMdlFloor.FloorNum][];
            this.YJKWall.MdlWallStartID = new long[this.YJKMdlFloor.FloorNum][];
            this.YJKWall.MdlWallEndID = new long[this.YJKMdlFloor.FloorNum][];
            this.YJKWall.SIMStartIndex = new int[this.YJKMdlFloor.FloorNum][];
            this.YJKWall.SIMEndIndex = new int[this.YJKMdlFloor.FloorNum][];
            this.YJKWall.MdlBottomWallStartID = new long[this.YJKMdlFloor.FloorNum][];
            this.YJKWall.MdlBottomWallEndID = new long[this.YJKMdlFloor.FloorNum][];
            this.YJKWall.SIMBottomStartIndex = new int[this.YJKMdlFloor.FloorNum][];
            this.YJKWall.SIMBottomEndIndex = new int[this.YJKMdlFloor.FloorNum][];
            this.YJKWall.MdlBottomWallStartLoc = new Point[this.YJKMdlFloor.FloorNum][];
            this.YJKWall.MdlBottomWallEndLoc = new Point[this.YJKMdlFloor.FloorNum][];
            this.YJKWall.MdlStartTopZOff = new int[this.YJKMdlFloor.FloorNum][];
            this.YJKWall.MdlEndTopZOff = new int[this.YJKMdlFloor.FloorNum][];
            this.YJKWall.MdlBottomZoff = new int[this.YJKMdlFloor.FloorNum][];
            this.YJKWall.MdlWallIsSlop = new int[this.YJKMdlFloor.FloorNum][];
            this.YJKWall.MdlWallLength = new int[this.YJKMdlFloor.FloorNum][];
            this.YJKWall.MdlWallNo = new int[this.YJKMdlFloor.FloorNum][];
            this.YJKWall.MdlWallStdFlrID = new long[this.YJKMdlFloor.FloorNum][];
            this.YJKWall.MdlWallStartLoc = new Point[this.YJKMdlFloor.FloorNum][];
            this.YJKWall.MdlWallEndLoc = new Point[this.YJKMdlFloor.FloorNum][];
            this.YJKWall.MdlRise = new double[this.YJKMdlFloor.FloorNum][];
            var num1 = 0;
            while (reader1.Read() && num1 < source)
            {
                var num2 = 0;
                this.YJKWall.WallID[num1] = Convert.ToInt32(((IDataRecord)reader1)[num2].ToString());
                ++num2;
                this.YJKWall.WallNo[num1] = Convert.ToInt32(((IDataRecord)reader1)[num2].ToString());
                ++num2;
                this.YJKWall.StdFlrID[num1] = Convert.ToInt32(((IDataRecord)reader1)[num2].ToString());
                ++num2;
                this.YJKWall.WallTypeID[num1] = Convert.ToInt32(((IDataRecord)reader1)[num2].ToString());
                ++num2;
                this.YJKWall.GridID[num1] = Convert.ToInt32(((IDataRecord)reader1)[num2].ToString());
                ++num2;
                this.YJKWall.WallOffset[num1] = Convert.ToInt32(((IDataRecord)reader1)[num2].ToString());
                ++num2;
                this.YJKWall.WallStartTopZOff[num1] = Convert.ToInt32(((IDataRecord)reader1)[num2].ToString());
                ++num2;
                this.YJKWall.WallEndTopZOff[num1] = Convert.ToInt32(((IDataRecord)reader1)[num2].ToString());
                ++num2;
                this.YJKWall.WallBottomZOff[num1] = Convert.ToInt32(((IDataRecord)reader1)[num2].ToString());
                ++num2;
                this.YJKWall.WallIsSlop[num1] = Convert.ToInt32(((IDataRecord)reader1)[num2].ToString());
                ++num2;
                this.YJKWall.WallBottomOffset[num1] = Convert.ToDouble(((IDataRecord)reader1)[num2].ToString());
                ++num2;
                this.YJKWall.WallStartExtend[num1] = Convert.ToDouble(((IDataRecord)reader1)[num2].ToString());
                ++num2;
                this.YJKWall.WallEndExtend[num1] = Convert.ToDouble(((IDataRecord)reader1)[num2].ToString());
                ++num2;
                ++num1;
            }
            reader1.Close();

            for (var index = 0; index < this.YJKMdlFloor.FloorNum; ++index)
            {
                var sql = TextResources.StringTable.DecodeLookup(7480) +
                          this.YJKMdlFloor.StdFloorID[index].ToString();
                var reader2 = sqlHelper.RunQuery(sql);
                reader2.Read();
                var num2 = Convert.ToInt32(((IDataRecord)reader2)[0].ToString());
                reader2.Close();

                if (num2 != 0)
                {
                    this.YJKWall.MdlWallID[index] = new long[num2];
                    this.YJKWall.MdlWallTypeID[index] = new long[num2];
                    this.YJKWall.SIMTypeIndex[index] = new int[num2];
                    this.YJKWall.MdlGridID[index] = new long[num2];
                    this.YJKWall.MdlWallOffSet[index] = new int[num2];
                    this.YJKWall.MdlStartTopZOff[index] = new int[num2];
                    this.YJKWall.MdlEndTopZOff[index] = new int[num2];
                    this.YJKWall.MdlBottomZoff[index] = new int[num2];
                    this.YJKWall.MdlWallIsSlop[index] = new int[num2];
                    this.YJKWall.MdlWallStartID[index] = new long[num2];
                    this.YJKWall.MdlWallEndID[index] = new long[num2];
                    this.YJKWall.SIMStartIndex[index] = new int[num2];
                    this.YJKWall.SIMEndIndex[index] = new int[num2];
                    this.YJKWall.MdlWallStartLoc[index] = new Point[num2];
                    this.YJKWall.MdlWallEndLoc[index] = new Point[num2];
                    this.YJKWall.MdlBottomWallStartID[index] = new long[num2];
                    this.YJKWall.MdlBottomWallEndID[index] = new long[num2];
                    this.YJKWall.SIMBottomStartIndex[index] = new int[num2];
                    this.YJKWall.SIMBottomEndIndex[index] = new int[num2];
                    this.YJKWall.MdlBottomWallStartLoc[index] = new Point[num2];
                    this.YJKWall.MdlBottomWallEndLoc[index] = new Point[num2];
                    this.YJKWall.MdlWallLength[index] = new int[num2];
                    this.YJKWall.MdlWallNo[index] = new int[num2];
                    this.YJKWall.MdlWallStdFlrID[index] = new long[num2];
                    this.YJKWall.MdlRise[index] = new double[num2];
                    var sql2 = TextResources.StringTable.DecodeLookup(7582) +
                               this.YJKMdlFloor.StdFloorID[index].ToString();
                    var reader3 = sqlHelper.RunQuery(sql2);
                    for (var index1 = 0; index1 < num2; ++index1)
                    {
                        reader3.Read();
                        var num3 = 0;
                        this.YJKWall.MdlWallID[index][index1] =
                            Convert.ToInt64(((IDataRecord)reader3)[num3].ToString()) * 1000L + index;
                        ++num3;
                        this.YJKWall.MdlWallNo[index][index1] = Convert.ToInt32(((IDataRecord)reader3)[num3].ToString());
                        ++num3;
                        this.YJKWall.MdlWallStdFlrID[index][index1] =
                            Convert.ToInt32(((IDataRecord)reader3)[num3].ToString());
                        ++num3;
                        this.YJKWall.MdlWallTypeID[index][index1] =
                            Convert.ToInt32(((IDataRecord)reader3)[num3].ToString());
                        ++num3;
                        // There is no break here, so if a wall type ID appears twice, the last
                        // match wins. The loop is bounded by SIMIndex.Length but indexes
                        // WallTypeID, so the two arrays must be the same length.
                        for (var index2 = 0; index2 < this.YJKWallType.SIMIndex.Length; ++index2)
                        {
                            if (this.YJKWallType.WallTypeID[index2] == this.YJKWall.MdlWallTypeID[index][index1])
                            {
                                this.YJKWall.SIMTypeIndex[index][index1] = this.YJKWallType.SIMIndex[index2];
                            }
                        }

                        // This uses the same ID * 1000 + floor index scheme as
                        // YJKGrid.MdlGridID, which is what lets the lookup below match a wall
                        // to its grid on the same floor.
                        this.YJKWall.MdlGridID[index][index1] =
                            Convert.ToInt64(((IDataRecord)reader3)[num3].ToString()) * 1000L + index;
                        ++num3;
                        this.YJKWall.MdlWallOffSet[index][index1] =
                            Convert.ToInt32(((IDataRecord)reader3)[num3].ToString());
                        ++num3;
                        this.YJKWall.MdlStartTopZOff[index][index1] =
                            Convert.ToInt32(((IDataRecord)reader3)[num3].ToString());
                        ++num3;
                        this.YJKWall.MdlEndTopZOff[index][index1] =
                            Convert.ToInt32(((IDataRecord)reader3)[num3].ToString());
                        ++num3;
                        this.YJKWall.MdlBottomZoff[index][index1] =
                            Convert.ToInt32(((IDataRecord)reader3)[num3].ToString());
                        ++num3;
                        this.YJKWall.MdlWallIsSlop[index][index1] =
                            Convert.ToInt32(((IDataRecord)reader3)[num3].ToString());
                        // A wall whose grid is not found on this floor keeps default locations,
                        // IDs and length, and gets no bottom nodes.
                        for (var index6 = 0; index6 < this.YJKGrid.MdlGridID[index].Length; ++index6)
                        {
                            if (this.YJKWall.MdlGridID[index][index1] == this.YJKGrid.MdlGridID[index][index6])
                            {
                                this.YJKWall.MdlWallStartLoc[index][index1] =
                                    new Point(this.YJKGrid.MdlStartLoc[index][index6]);
                                this.YJKWall.MdlWallEndLoc[index][index1] =
                                    new Point(this.YJKGrid.MdlEndLoc[index][index6]);
                                this.YJKWall.MdlWallStartID[index][index1] = this.YJKGrid.MdlStartPointID[index][index6];
                                var mdlWallOffSet = this.YJKWall.MdlWallOffSet[index][index1];
                                this.YJKWall.MdlRise[index][index1] = this.YJKGrid.MdlRise[index][index6];
                                var num5 = 1;
                                if (this.YJKGrid.MdlRise[index][index6] < 0.0)
                                {
                                    num5 = -1;
                                }

                                // A positive offset moves the wall along the perpendicular for a
                                // straight grid, or radially outward from the center for an arc. A
                                // negative offset moves it the opposite way.
                                if (mdlWallOffSet != 0)
                                {
                                    // A rise under 0.001 counts as straight. The wall is then
                                    // moved by the offset along the unit perpendicular of its
                                    // direction. For example, a wall running along +x with offset
                                    // 100 moves both ends 100 along the vector returned by
                                    // GetVertVector.
                                    if (Math.Abs(this.YJKGrid.MdlRise[index][index6]) < 0.001)
                                    {
                                        var pt = this.YJKWall.MdlWallEndLoc[index][index1] -
                                                 this.YJKWall.MdlWallStartLoc[index][index1];
                                        Point.GetNormalizedVector(ref pt);
                                        var vertVector = Point.GetVertVector(pt);
                                        this.YJKWall.MdlWallStartLoc[index][index1].x +=
                                            mdlWallOffSet * vertVector.x;
                                        this.YJKWall.MdlWallStartLoc[index][index1].y +=
                                            mdlWallOffSet * vertVector.y;
                                        this.YJKWall.MdlWallEndLoc[index][index1].x +=
                                            mdlWallOffSet * vertVector.x;
                                        this.YJKWall.MdlWallEndLoc[index][index1].y +=
                                            mdlWallOffSet * vertVector.y;
                                    }
                                    else
                                    {
                                        // For an arc, each end moves along its own radius, so the
                                        // wall stays concentric with the grid. The rise is then
                                        // recomputed from the new radius and chord and keeps the
                                        // sign of the grid's rise.
                                        var mdlCenterLoc = this.YJKGrid.MdlCenterLoc[index][index6];
                                        var point = this.YJKWall.MdlWallStartLoc[index][index1] - mdlCenterLoc;
                                        var pt2 = this.YJKWall.MdlWallEndLoc[index][index1] - mdlCenterLoc;
                                        var pt = this.YJKWall.MdlWallEndLoc[index][index1] -
                                                 this.YJKWall.MdlWallStartLoc[index][index1];
                                        Point.GetNormalizedVector(ref pt);
                                        Point.GetNormalizedVector(ref point);
                                        Point.GetNormalizedVector(ref pt2);
                                        this.YJKWall.MdlWallStartLoc[index][index1] +=
                                            point * (double)mdlWallOffSet;
                                        this.YJKWall.MdlWallEndLoc[index][index1] +=
                                            pt2 * (double)mdlWallOffSet;
                                        var length1 =
                                            (this.YJKWall.MdlWallStartLoc[index][index1] - mdlCenterLoc).Length;
                                        var length2 =
                                            (this.YJKWall.MdlWallEndLoc[index][index1] -
                                             this.YJKWall.MdlWallStartLoc[index][index1]).Length;
                                        // This is the same sagitta formula as for grids: r -
                                        // sqrt(r² - (c/2)²). With r = 5100 and c = 6120 it gives
                                        // 5100 - 4080 = 1020.
                                        var num6 = length1 - Math.Sqrt(length1 * length1 - length2 / 2.0 * (length2 / 2.0));
                                        this.YJKWall.MdlRise[index][index1] = num6 * (double)num5;
                                    }
                                }

                                this.YJKWall.MdlWallEndID[index][index1] = this.YJKGrid.MdlEndPointID[index][index6];
                                this.YJKWall.SIMStartIndex[index][index1] =
                                    this.YJKGrid.SIMStartIndex[index][index6];
                                this.YJKWall.SIMEndIndex[index][index1] = this.YJKGrid.SIMEndIndex[index][index6];
                                var startPointId = this.YJKGrid.MdlStartPointID[index][index6];
                                var mdlEndPointId = this.YJKGrid.MdlEndPointID[index][index6];
                                var mdlStartLoc = this.YJKGrid.MdlStartLoc[index][index6];
                                var mdlEndLoc = this.YJKGrid.MdlEndLoc[index][index6];
                                var num7 = -1;
                                var num8 = -1;
                                // Bottom nodes are matched by position within 10 units on each
                                // axis, not by ID. The matching uses the grid's unshifted ends.
                                // The last node that matches wins. Note this searches node slot
                                // index, whereas the grids used slot index + 1.
                                for (var index7 = 0; index7 < this.YJKNode.MdlNodeID[index].Length; ++index7)
                                {
                                    if (Math.Abs(mdlStartLoc.x - this.YJKNode.MdlNodeLoc[index][index7].x) < 10.0 &&
                                        Math.Abs(mdlStartLoc.y - this.YJKNode.MdlNodeLoc[index][index7].y) < 10.0)
                                    {
                                        num7 = index7;
                                    }

                                    if (Math.Abs(mdlEndLoc.x - this.YJKNode.MdlNodeLoc[index][index7].x) < 10.0 &&
                                        Math.Abs(mdlEndLoc.y - this.YJKNode.MdlNodeLoc[index][index7].y) < 10.0)
                                    {
                                        num8 = index7;
                                    }
                                }

                                // If no node lies under the start, a new one is added at the
                                // wall's shifted start at this floor's LevelB. Its ID is the start
                                // point ID minus 1, which ties it to that point, and it gets the
                                // next global SIM index and IsAdd = 1. All four node arrays must
                                // grow together so their indexes stay aligned.
                                if (num7 == -1)
                                {
                                    var index7 = this.YJKNode.MdlNodeID[index].Length;
                                    Array.Resize<long>(ref this.YJKNode.MdlNodeID[index],
                                        this.YJKNode.MdlNodeID[index].Length + 1);
                                    Array.Resize<int>(ref this.YJKNode.SIMIndex[index],
                                        this.YJKNode.SIMIndex[index].Length + 1);
                                    Array.Resize<Point>(ref this.YJKNode.MdlNodeLoc[index],
                                        this.YJKNode.MdlNodeLoc[index].Length + 1);
                                    Array.Resize<int>(ref this.YJKNode.IsAdd[index],
                                        this.YJKNode.IsAdd[index].Length + 1);
                                    this.YJKNode.MdlNodeID[index][index7] = startPointId - 1L;
                                    // SIM indexes are 1-based and unique across floors, because
                                    // MdlTotalNum counts every node that has been added.
                                    this.YJKNode.SIMIndex[index][index7] = this.YJKNode.MdlTotalNum + 1;
                                    ++this.YJKNode.MdlTotalNum;
                                    this.YJKNode.MdlNodeLoc[index][index7] =
                                        new Point(this.YJKWall.MdlWallStartLoc[index][index1]);
                                    this.YJKNode.MdlNodeLoc[index][index7].z = this.YJKMdlFloor.LevelB[index];
                                    this.YJKNode.IsAdd[index][index7] = 1;
                                    this.YJKWall.MdlBottomWallStartID[index][index1] =
                                        this.YJKNode.MdlNodeID[index][index7];
                                    this.YJKWall.SIMBottomStartIndex[index][index1] =
                                        this.YJKNode.SIMIndex[index][index7];
                                    this.YJKWall.MdlBottomWallStartLoc[index][index1] =
                                        new Point(this.YJKNode.MdlNodeLoc[index][index7]);
                                }
                                else
                                {
                                    this.YJKWall.MdlBottomWallStartID[index][index1] =
                                        this.YJKNode.MdlNodeID[index][num7];
                                    this.YJKWall.SIMBottomStartIndex[index][index1] =
                                        this.YJKNode.SIMIndex[index][num7];
                                    // When a node already exists, the bottom location uses the
                                    // grid's unshifted point with z forced to LevelB, not the
                                    // offset wall point.
                                    this.YJKWall.MdlBottomWallStartLoc[index][index1] = new Point(mdlStartLoc);
                                    this.YJKWall.MdlBottomWallStartLoc[index][index1].z =
                                        this.YJKMdlFloor.LevelB[index];
                                }

                                if (num8 == -1)
                                {
                                    var index7 = this.YJKNode.MdlNodeID[index].Length;
                                    Array.Resize<long>(ref this.YJKNode.MdlNodeID[index],
                                        this.YJKNode.MdlNodeID[index].Length + 1);
                                    Array.Resize<int>(ref this.YJKNode.SIMIndex[index],
                                        this.YJKNode.SIMIndex[index].Length + 1);
                                    Array.Resize<Point>(ref this.YJKNode.MdlNodeLoc[index],
                                        this.YJKNode.MdlNodeLoc[index].Length + 1);
                                    Array.Resize<int>(ref this.YJKNode.IsAdd[index],
                                        this.YJKNode.IsAdd[index].Length + 1);
                                    this.YJKNode.MdlNodeID[index][index7] = mdlEndPointId - 1L;
                                    this.YJKNode.SIMIndex[index][index7] = this.YJKNode.MdlTotalNum + 1;
                                    ++this.YJKNode.MdlTotalNum;
                                    this.YJKNode.MdlNodeLoc[index][index7] =
                                        new Point(this.YJKWall.MdlWallEndLoc[index][index1]);
                                    this.YJKNode.MdlNodeLoc[index][index7].z = this.YJKMdlFloor.LevelB[index];
                                    this.YJKNode.IsAdd[index][index7] = 1;
                                    this.YJKWall.MdlBottomWallEndID[index][index1] =
                                        this.YJKNode.MdlNodeID[index][index7];
                                    this.YJKWall.SIMBottomEndIndex[index][index1] =
                                        this.YJKNode.SIMIndex[index][index7];
                                    this.YJKWall.MdlBottomWallEndLoc[index][index1] =
                                        new Point(this.YJKNode.MdlNodeLoc[index][index7]);
                                }
                                else
                                {
                                    this.YJKWall.MdlBottomWallEndID[index][index1] = this.YJKNode.MdlNodeID[index][num8];
                                    this.YJKWall.SIMBottomEndIndex[index][index1] = this.YJKNode.SIMIndex[index][num8];
                                    this.YJKWall.MdlBottomWallEndLoc[index][index1] = new Point(mdlEndLoc);
                                    this.YJKWall.MdlBottomWallEndLoc[index][index1].z =
                                        this.YJKMdlFloor.LevelB[index];
                                }

                                // The top ends are raised by their own Z offsets after the bottom
                                // nodes are fixed, so the bottom nodes are not affected. The
                                // length below is measured in 3D and therefore includes any slope
                                // between the two top offsets.
                                this.YJKWall.MdlWallStartLoc[index][index1].z +=
                                    this.YJKWall.MdlStartTopZOff[index][index1];
                                this.YJKWall.MdlWallEndLoc[index][index1].z +=
                                    this.YJKWall.MdlEndTopZOff[index][index1];
                                var pt3 = this.YJKWall.MdlWallEndLoc[index][index1] -
                                          this.YJKWall.MdlWallStartLoc[index][index1];
                                // The length is stored in an int array, so the fractional part is
                                // dropped.
                                this.YJKWall.MdlWallLength[index][index1] = pt3.Length;
                                break;
                            }
                        }
                    }
                    reader3.Close();
                }
            }
        }
    }
}
