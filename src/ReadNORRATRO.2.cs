using System;
using System.Data;
using System.Data.SQLite;
using System.Runtime.CompilerServices;


namespace TORLAREL
{
    public partial class ReadNORRATRO
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReadPretblGrid() 
        {
            int num1;
            num1 = xIX4ZaslB9.QueryInt(LookupText05);
            SQLiteDataReader reader1 = xIX4ZaslB9.RunPrefixedQuery(LookupText05);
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

            #region 读取总轴网信息
            this.NORRATROGrid.GridNum = num1;
            this.NORRATROGrid.GridID = new long[this.NORRATROGrid.GridNum];
            this.NORRATROGrid.GridNo = new int[this.NORRATROGrid.GridNum];
            this.NORRATROGrid.StdFlrID = new long[this.NORRATROGrid.GridNum];
            this.NORRATROGrid.StartPointID = new long[this.NORRATROGrid.GridNum];
            this.NORRATROGrid.EndPointID = new long[this.NORRATROGrid.GridNum];
            this.NORRATROGrid.AxisID = new long[this.NORRATROGrid.GridNum];
            this.NORRATROGrid.IsArc = new int[this.NORRATROGrid.GridNum];
            this.NORRATROGrid.CenterID = new long[this.NORRATROGrid.GridNum];
            this.NORRATROGrid.MdlGridID = new long[this.FloorData.FloorNum][];
            this.NORRATROGrid.MdlAxisID = new long[this.FloorData.FloorNum][];
            this.NORRATROGrid.MdlStartPointID = new long[this.FloorData.FloorNum][];
            this.NORRATROGrid.MdlEndPointID = new long[this.FloorData.FloorNum][];
            this.NORRATROGrid.SIMStartIndex = new int[this.FloorData.FloorNum][];
            this.NORRATROGrid.SIMEndIndex = new int[this.FloorData.FloorNum][];
            this.NORRATROGrid.MdlStartLoc = new Point[this.FloorData.FloorNum][];
            this.NORRATROGrid.MdlEndLoc = new Point[this.FloorData.FloorNum][];
            this.NORRATROGrid.MdlIsArc = new int[this.FloorData.FloorNum][];
            this.NORRATROGrid.MdlCenterPointID = new long[this.FloorData.FloorNum][];
            this.NORRATROGrid.MdlCenterLoc = new Point[this.FloorData.FloorNum][];
            this.NORRATROGrid.MdlRise = new double[this.FloorData.FloorNum][];
            int gridIndex = 0;
            var reader2 = xIX4ZaslB9.RunPrefixedQuery(LookupText05);
            // This re-runs the same query. Stopping at num1 keeps gridIndex in bounds if the row
            // set has changed between the two passes.
            while (reader2.Read() && gridIndex < num1)
            {
                if (Convert.ToInt32(((IDataRecord)reader2)[2].ToString()) !=
                    -1)
                {
                    var num2 = 0;
                    this.NORRATROGrid.GridID[gridIndex] = Convert.ToInt32(((IDataRecord)reader2)[num2].ToString());
                    ++num2;
                    this.NORRATROGrid.GridNo[gridIndex] = Convert.ToInt32(((IDataRecord)reader2)[num2].ToString());
                    ++num2;
                    this.NORRATROGrid.StdFlrID[gridIndex] = Convert.ToInt32(((IDataRecord)reader2)[num2].ToString());
                    ++num2;
                    this.NORRATROGrid.StartPointID[gridIndex] = Convert.ToInt32(((IDataRecord)reader2)[num2].ToString());
                    ++num2;
                    this.NORRATROGrid.EndPointID[gridIndex] = Convert.ToInt32(((IDataRecord)reader2)[num2].ToString());
                    ++num2;
                    this.NORRATROGrid.AxisID[gridIndex] = Convert.ToInt32(((IDataRecord)reader2)[num2].ToString());
                    // The first matching axis decides IsArc. CenterID is set only for arcs and
                    // otherwise stays 0.
                    for (var index2 = 0; index2 < this.NORRATROAxis.AxisID.Length; ++index2)
                    {
                        if (this.NORRATROGrid.AxisID[gridIndex] == this.NORRATROAxis.AxisID[index2])
                        {
                            this.NORRATROGrid.IsArc[gridIndex] = this.NORRATROAxis.IsArc[index2];
                            if (this.NORRATROGrid.IsArc[gridIndex] == 1)
                            {
                                this.NORRATROGrid.CenterID[gridIndex] = this.NORRATROAxis.StartPointID[index2];
                                break;
                            }

                            break;
                        }
                    }

                    ++gridIndex;
                }
            }

            #endregion
            #region 用楼层编号查找对应楼的轴网信息

            for (var stdFloorsIndex = 0; stdFloorsIndex < this.FloorData.FloorNum; ++stdFloorsIndex)
            {
                var sql = TextResources.StringTable.DecodeLookup(7302) +
                          this.FloorData.StdFloorID[stdFloorsIndex].ToString();
                var reader3 = xIX4ZaslB9.RunQuery(sql);
                // A COUNT-style query is expected to return exactly one row. When the count is 0,
                // the per-floor arrays for this floor stay null, so any reader of Mdl* arrays must
                // check for null.
                reader3.Read();
                var num2 = Convert.ToInt32(((IDataRecord)reader3)[0].ToString());

                if (num2 != 0)
                {
                    this.NORRATROGrid.MdlGridID[stdFloorsIndex] = new long[num2];
                    this.NORRATROGrid.MdlAxisID[stdFloorsIndex] = new long[num2];
                    this.NORRATROGrid.MdlStartPointID[stdFloorsIndex] = new long[num2];
                    this.NORRATROGrid.MdlEndPointID[stdFloorsIndex] = new long[num2];
                    this.NORRATROGrid.SIMStartIndex[stdFloorsIndex] = new int[num2];
                    this.NORRATROGrid.SIMEndIndex[stdFloorsIndex] = new int[num2];
                    this.NORRATROGrid.MdlStartLoc[stdFloorsIndex] = new Point[num2];
                    this.NORRATROGrid.MdlEndLoc[stdFloorsIndex] = new Point[num2];
                    this.NORRATROGrid.MdlIsArc[stdFloorsIndex] = new int[num2];
                    this.NORRATROGrid.MdlCenterPointID[stdFloorsIndex] = new long[num2];
                    this.NORRATROGrid.MdlCenterLoc[stdFloorsIndex] = new Point[num2];
                    this.NORRATROGrid.MdlRise[stdFloorsIndex] = new double[num2];
                    var sql2 =
                        TextResources.StringTable.DecodeLookup(7398) +
                        this.FloorData.StdFloorID[stdFloorsIndex].ToString();
                    var reader4 = xIX4ZaslB9.RunQuery(sql2);
                    // Read is called once per counted row without checking its result. If the
                    // second query returns fewer rows than the count, the field reads will fail.
                    for (var index1 = 0; index1 < num2; ++index1)
                    {
                        reader4.Read();
                        // Model IDs are made unique per floor by multiplying the database ID by
                        // 1000 and adding a floor offset. This only stays collision-free while
                        // there are fewer than 1000 floors. Grid IDs add stdFloorsIndex, but point
                        // IDs add stdFloorsIndex + 1, so the two schemes are offset by one.
                        this.NORRATROGrid.MdlGridID[stdFloorsIndex][index1] =
                            Convert.ToInt64(((IDataRecord)reader4)[0].ToString()) * 1000L +
                            (long)stdFloorsIndex;
                        // The point IDs use the stdFloorsIndex + 1 suffix because they are matched
                        // against node slot stdFloorsIndex + 1 below. For example, point 7 on
                        // index 0 becomes 7001.
                        this.NORRATROGrid.MdlStartPointID[stdFloorsIndex][index1] =
                            Convert.ToInt64(((IDataRecord)reader4)[3].ToString()) * 1000L + stdFloorsIndex + 1L;
                        this.NORRATROGrid.MdlEndPointID[stdFloorsIndex][index1] =
                            Convert.ToInt64(((IDataRecord)reader4)[4].ToString()) * 1000L + stdFloorsIndex + 1L;
                        this.NORRATROGrid.MdlAxisID[stdFloorsIndex][index1] =
                            Convert.ToInt64(((IDataRecord)reader4)[5].ToString());
                        // Nodes are read from slot stdFloorsIndex + 1, so NORRATRONode.MdlNodeID
                        // must have FloorNum + 1 entries. If no node matches, MdlStartLoc keeps
                        // its default Point and SIMStartIndex stays 0.
                        for (var index2 = 0; index2 < this.NORRATRONode.MdlNodeID[stdFloorsIndex + 1].Length; ++index2)
                        {
                            if (this.NORRATROGrid.MdlStartPointID[stdFloorsIndex][index1] ==
                                this.NORRATRONode.MdlNodeID[stdFloorsIndex + 1][index2])
                            {
                                this.NORRATROGrid.MdlStartLoc[stdFloorsIndex][index1] =
                                    new Point(this.NORRATRONode.MdlNodeLoc[stdFloorsIndex + 1][index2]);
                                this.NORRATROGrid.SIMStartIndex[stdFloorsIndex][index1] =
                                    this.NORRATRONode.SIMIndex[stdFloorsIndex + 1][index2];
                                break;
                            }
                        }

                        for (var index2 = 0; index2 < this.NORRATRONode.MdlNodeID[stdFloorsIndex + 1].Length; ++index2)
                        {
                            if (this.NORRATROGrid.MdlEndPointID[stdFloorsIndex][index1] ==
                                this.NORRATRONode.MdlNodeID[stdFloorsIndex + 1][index2])
                            {
                                this.NORRATROGrid.MdlEndLoc[stdFloorsIndex][index1] =
                                    new Point(this.NORRATRONode.MdlNodeLoc[stdFloorsIndex + 1][index2]);
                                this.NORRATROGrid.SIMEndIndex[stdFloorsIndex][index1] =
                                    this.NORRATRONode.SIMIndex[stdFloorsIndex + 1][index2];
                                break;
                            }
                        }
                        for (var index2 = 0; index2 < this.NORRATROAxis.AxisID.Length; ++index2)
                        {
                            if (this.NORRATROGrid.MdlAxisID[stdFloorsIndex][index1] ==
                                this.NORRATROAxis.AxisID[index2])
                            {
                                this.NORRATROGrid.MdlIsArc[stdFloorsIndex][index1] = this.NORRATROAxis.IsArc[index2];
                                if (this.NORRATROGrid.MdlIsArc[stdFloorsIndex][index1] == 1)
                                {
                                    // Center nodes are looked up under the negated axis start
                                    // point ID, scaled by 1000 with the floor offset added. For
                                    // example, start point 12 on stdFloorsIndex 0 gives -12001.
                                    // This has to match how those center nodes were keyed in
                                    // NORRATRONode.MdlNodeID.
                                    this.NORRATROGrid.MdlCenterPointID[stdFloorsIndex][index1] =
                                        this.NORRATROAxis.StartPointID[index2] * -1L * 1000L + stdFloorsIndex + 1L;
                                    for (var index3 = 0;
                                         index3 < this.NORRATRONode.MdlNodeID[stdFloorsIndex + 1].Length;
                                         ++index3)
                                    {
                                        if (this.NORRATROGrid.MdlCenterPointID[stdFloorsIndex][index1] ==
                                            this.NORRATRONode.MdlNodeID[stdFloorsIndex + 1][index3])
                                        {
                                            this.NORRATROGrid.MdlCenterLoc[stdFloorsIndex][index1] =
                                                new Point(this.NORRATRONode.MdlNodeLoc[stdFloorsIndex + 1][index3]);
                                            break;
                                        }
                                    }

                                    var num3 =
                                        Math.Sqrt(
                                            Math.Pow(
                                                this.NORRATROGrid.MdlStartLoc[stdFloorsIndex][index1].x -
                                                this.NORRATROGrid.MdlCenterLoc[stdFloorsIndex][index1].x, 2.0) +
                                            Math.Pow(
                                                this.NORRATROGrid.MdlStartLoc[stdFloorsIndex][index1].y -
                                                this.NORRATROGrid.MdlCenterLoc[stdFloorsIndex][index1].y, 2.0));
                                    var num4 =
                                        Math.Sqrt(
                                            Math.Pow(
                                                this.NORRATROGrid.MdlStartLoc[stdFloorsIndex][index1].x -
                                                this.NORRATROGrid.MdlEndLoc[stdFloorsIndex][index1].x, 2.0) +
                                            Math.Pow(
                                                this.NORRATROGrid.MdlStartLoc[stdFloorsIndex][index1].y -
                                                this.NORRATROGrid.MdlEndLoc[stdFloorsIndex][index1].y, 2.0));
                                    // Sagitta of the arc: with radius r (num3) and chord c (num4),
                                    // the rise is r - sqrt(r² - c²/4). For r = 5000 and c = 6000:
                                    // sqrt(25000000 - 9000000) = 4000, so the rise is 1000. If the
                                    // chord is longer than twice the radius, the root is NaN and
                                    // that NaN becomes the rise.
                                    var num5 = Math.Sqrt(num3 * num3 - num4 * num4 / 4.0);
                                    this.NORRATROGrid.MdlRise[stdFloorsIndex][index1] = num3 - num5;
                                    var x1 = this.NORRATROGrid.MdlEndLoc[stdFloorsIndex][index1].x -
                                             this.NORRATROGrid.MdlStartLoc[stdFloorsIndex][index1].x;
                                    var num6 = this.NORRATROGrid.MdlEndLoc[stdFloorsIndex][index1].y -
                                               this.NORRATROGrid.MdlStartLoc[stdFloorsIndex][index1].y;
                                    var x2 = this.NORRATROGrid.MdlCenterLoc[stdFloorsIndex][index1].x -
                                             this.NORRATROGrid.MdlStartLoc[stdFloorsIndex][index1].x;
                                    var num7 = this.NORRATROGrid.MdlCenterLoc[stdFloorsIndex][index1].y -
                                               this.NORRATROGrid.MdlStartLoc[stdFloorsIndex][index1].y;
                                    // The sign of this 2D cross product (chord × start-to-center)
                                    // tells which side of the chord the center lies on. When the
                                    // center is to the left (positive), the rise is negated, so
                                    // the sign of MdlRise carries the arc direction. Later wall
                                    // code reads only that sign.
                                    if (x1 * num7 - num6 * x2 > 0.0)
                                    {
                                        this.NORRATROGrid.MdlRise[stdFloorsIndex][index1] *= -1.0;
                                    }

                                    break;
                                }

                                // A straight axis (IsArc other than 1) always gets a rise of
                                // exactly 0. Wall code then treats any rise under 0.001 as
                                // straight.
                                this.NORRATROGrid.MdlRise[stdFloorsIndex][index1] = 0.0;
                                break;
                            }
                        }
                    }
                }
            }

            #endregion
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReadPretblWallSect() 
        {
            // Unlike the grid reader, no rows are filtered out here. The array size comes from
            // QueryInt, and the loop stops at that count even if the query returns more rows.
            var source = xIX4ZaslB9.QueryInt(LookupText07);

            #region Read WallSection

            var reader2 = xIX4ZaslB9.RunPrefixedQuery(LookupText07);
            this.NORRATROWallType.WallTypeNum = source;
            this.NORRATROWallType.WallTypeID = new long[this.NORRATROWallType.WallTypeNum];
            this.NORRATROWallType.WallTypeNo = new int[this.NORRATROWallType.WallTypeNum];
            this.NORRATROWallType.WallTypeMat = new int[this.NORRATROWallType.WallTypeNum];
            this.NORRATROWallType.WallTypeKind = new int[this.NORRATROWallType.WallTypeNum];
            this.NORRATROWallType.WallTypeB = new int[this.NORRATROWallType.WallTypeNum];
            this.NORRATROWallType.WallTypeH = new int[this.NORRATROWallType.WallTypeNum];
            var num = 0;

            while (reader2.Read() && num < source)
            {
                var index = 0;
                this.NORRATROWallType.WallTypeID[num] = Convert.ToInt32(((IDataRecord)reader2)[index].ToString());
                ++index;
                this.NORRATROWallType.WallTypeNo[num] = Convert.ToInt32(((IDataRecord)reader2)[index].ToString());
                ++index;
                this.NORRATROWallType.WallTypeMat[num] = Convert.ToInt32(((IDataRecord)reader2)[index].ToString());
                ++index;
                this.NORRATROWallType.WallTypeKind[num] = Convert.ToInt32(((IDataRecord)reader2)[index].ToString());
                ++index;
                this.NORRATROWallType.WallTypeB[num] = Convert.ToInt32(((IDataRecord)reader2)[index].ToString());
                ++index;
                this.NORRATROWallType.WallTypeH[num] = Convert.ToInt32(((IDataRecord)reader2)[index].ToString());
                ++num;
            }

            #endregion
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReadPretblWallSeg() 
        {
            var source = xIX4ZaslB9.QueryInt(LookupText08);
            var reader1 = xIX4ZaslB9.RunPrefixedQuery(LookupText08);
            this.NORRATROWall.WallNum = source;
            this.NORRATROWall.WallID = new long[this.NORRATROWall.WallNum];
            this.NORRATROWall.WallNo = new int[this.NORRATROWall.WallNum];
            this.NORRATROWall.StdFlrID = new long[this.NORRATROWall.WallNum];
            this.NORRATROWall.WallTypeID = new long[this.NORRATROWall.WallNum];
            this.NORRATROWall.GridID = new long[this.NORRATROWall.WallNum];
            this.NORRATROWall.WallOffset = new int[this.NORRATROWall.WallNum];
            this.NORRATROWall.WallStartTopZOff = new int[this.NORRATROWall.WallNum];
            this.NORRATROWall.WallEndTopZOff = new int[this.NORRATROWall.WallNum];
            this.NORRATROWall.WallBottomZOff = new int[this.NORRATROWall.WallNum];
            this.NORRATROWall.WallIsSlop = new int[this.NORRATROWall.WallNum];
            this.NORRATROWall.WallBottomOffset = new double[this.NORRATROWall.WallNum];
            this.NORRATROWall.WallStartExtend = new double[this.NORRATROWall.WallNum];
            this.NORRATROWall.WallEndExtend = new double[this.NORRATROWall.WallNum];
            this.NORRATROWall.MdlWallID = new long[this.FloorData.FloorNum][];
            this.NORRATROWall.MdlGridID = new long[this.FloorData.FloorNum][];
            this.NORRATROWall.MdlWallOffSet = new int[this.FloorData.FloorNum][];
            this.NORRATROWall.MdlWallTypeID = new long[this.FloorData.FloorNum][];
            this.NORRATROWall.SIMTypeIndex = new int[this.FloorData.FloorNum][];
            this.NORRATROWall.MdlWallStartID = new long[this.FloorData.FloorNum][];
            this.NORRATROWall.MdlWallEndID = new long[this.FloorData.FloorNum][];
            this.NORRATROWall.SIMStartIndex = new int[this.FloorData.FloorNum][];
            this.NORRATROWall.SIMEndIndex = new int[this.FloorData.FloorNum][];
            this.NORRATROWall.MdlBottomWallStartID = new long[this.FloorData.FloorNum][];
            this.NORRATROWall.MdlBottomWallEndID = new long[this.FloorData.FloorNum][];
            this.NORRATROWall.SIMBottomStartIndex = new int[this.FloorData.FloorNum][];
            this.NORRATROWall.SIMBottomEndIndex = new int[this.FloorData.FloorNum][];
            this.NORRATROWall.MdlBottomWallStartLoc = new Point[this.FloorData.FloorNum][];
            this.NORRATROWall.MdlBottomWallEndLoc = new Point[this.FloorData.FloorNum][];
            this.NORRATROWall.MdlStartTopZOff = new int[this.FloorData.FloorNum][];
            this.NORRATROWall.MdlEndTopZOff = new int[this.FloorData.FloorNum][];
            this.NORRATROWall.MdlBottomZoff = new int[this.FloorData.FloorNum][];
            this.NORRATROWall.MdlWallIsSlop = new int[this.FloorData.FloorNum][];
            this.NORRATROWall.MdlWallLength = new int[this.FloorData.FloorNum][];
            this.NORRATROWall.MdlWallNo = new int[this.FloorData.FloorNum][];
            this.NORRATROWall.MdlWallStdFlrID = new long[this.FloorData.FloorNum][];
            this.NORRATROWall.MdlWallStartLoc = new Point[this.FloorData.FloorNum][];
            this.NORRATROWall.MdlWallEndLoc = new Point[this.FloorData.FloorNum][];
            this.NORRATROWall.MdlRise = new double[this.FloorData.FloorNum][];
            var num1 = 0;
            while (reader1.Read() && num1 < source)
            {
                var num2 = 0;
                this.NORRATROWall.WallID[num1] = Convert.ToInt32(((IDataRecord)reader1)[num2].ToString());
                ++num2;
                this.NORRATROWall.WallNo[num1] = Convert.ToInt32(((IDataRecord)reader1)[num2].ToString());
                ++num2;
                this.NORRATROWall.StdFlrID[num1] = Convert.ToInt32(((IDataRecord)reader1)[num2].ToString());
                ++num2;
                this.NORRATROWall.WallTypeID[num1] = Convert.ToInt32(((IDataRecord)reader1)[num2].ToString());
                ++num2;
                this.NORRATROWall.GridID[num1] = Convert.ToInt32(((IDataRecord)reader1)[num2].ToString());
                ++num2;
                this.NORRATROWall.WallOffset[num1] = Convert.ToInt32(((IDataRecord)reader1)[num2].ToString());
                ++num2;
                this.NORRATROWall.WallStartTopZOff[num1] = Convert.ToInt32(((IDataRecord)reader1)[num2].ToString());
                ++num2;
                this.NORRATROWall.WallEndTopZOff[num1] = Convert.ToInt32(((IDataRecord)reader1)[num2].ToString());
                ++num2;
                this.NORRATROWall.WallBottomZOff[num1] = Convert.ToInt32(((IDataRecord)reader1)[num2].ToString());
                ++num2;
                this.NORRATROWall.WallIsSlop[num1] = Convert.ToInt32(((IDataRecord)reader1)[num2].ToString());
                ++num2;
                this.NORRATROWall.WallBottomOffset[num1] = Convert.ToDouble(((IDataRecord)reader1)[num2].ToString());
                ++num2;
                this.NORRATROWall.WallStartExtend[num1] = Convert.ToDouble(((IDataRecord)reader1)[num2].ToString());
                ++num2;
                this.NORRATROWall.WallEndExtend[num1] = Convert.ToDouble(((IDataRecord)reader1)[num2].ToString());
                ++num2;
                ++num1;
            }

            for (var index = 0; index < this.FloorData.FloorNum; ++index)
            {
                var sql = TextResources.StringTable.DecodeLookup(7480) +
                          this.FloorData.StdFloorID[index].ToString();
                var reader2 = xIX4ZaslB9.RunQuery(sql);
                reader2.Read();
                var num2 = Convert.ToInt32(((IDataRecord)reader2)[0].ToString());

                if (num2 != 0)
                {
                    this.NORRATROWall.MdlWallID[index] = new long[num2];
                    this.NORRATROWall.MdlWallTypeID[index] = new long[num2];
                    this.NORRATROWall.SIMTypeIndex[index] = new int[num2];
                    this.NORRATROWall.MdlGridID[index] = new long[num2];
                    this.NORRATROWall.MdlWallOffSet[index] = new int[num2];
                    this.NORRATROWall.MdlStartTopZOff[index] = new int[num2];
                    this.NORRATROWall.MdlEndTopZOff[index] = new int[num2];
                    this.NORRATROWall.MdlBottomZoff[index] = new int[num2];
                    this.NORRATROWall.MdlWallIsSlop[index] = new int[num2];
                    this.NORRATROWall.MdlWallStartID[index] = new long[num2];
                    this.NORRATROWall.MdlWallEndID[index] = new long[num2];
                    this.NORRATROWall.SIMStartIndex[index] = new int[num2];
                    this.NORRATROWall.SIMEndIndex[index] = new int[num2];
                    this.NORRATROWall.MdlWallStartLoc[index] = new Point[num2];
                    this.NORRATROWall.MdlWallEndLoc[index] = new Point[num2];
                    this.NORRATROWall.MdlBottomWallStartID[index] = new long[num2];
                    this.NORRATROWall.MdlBottomWallEndID[index] = new long[num2];
                    this.NORRATROWall.SIMBottomStartIndex[index] = new int[num2];
                    this.NORRATROWall.SIMBottomEndIndex[index] = new int[num2];
                    this.NORRATROWall.MdlBottomWallStartLoc[index] = new Point[num2];
                    this.NORRATROWall.MdlBottomWallEndLoc[index] = new Point[num2];
                    this.NORRATROWall.MdlWallLength[index] = new int[num2];
                    this.NORRATROWall.MdlWallNo[index] = new int[num2];
                    this.NORRATROWall.MdlWallStdFlrID[index] = new long[num2];
                    this.NORRATROWall.MdlRise[index] = new double[num2];
                    var sql2 = TextResources.StringTable.DecodeLookup(7582) +
                               this.FloorData.StdFloorID[index].ToString();
                    var reader3 = xIX4ZaslB9.RunQuery(sql2);
                    for (var index1 = 0; index1 < num2; ++index1)
                    {
                        reader3.Read();
                        var num3 = 0;
                        this.NORRATROWall.MdlWallID[index][index1] =
                            Convert.ToInt64(((IDataRecord)reader3)[num3].ToString()) * 1000L + index;
                        ++num3;
                        this.NORRATROWall.MdlWallNo[index][index1] = Convert.ToInt32(((IDataRecord)reader3)[num3].ToString());
                        ++num3;
                        this.NORRATROWall.MdlWallStdFlrID[index][index1] =
                            Convert.ToInt32(((IDataRecord)reader3)[num3].ToString());
                        ++num3;
                        this.NORRATROWall.MdlWallTypeID[index][index1] =
                            Convert.ToInt32(((IDataRecord)reader3)[num3].ToString());
                        ++num3;
                        // There is no break here, so if a wall type ID appears twice, the last
                        // match wins. The loop is bounded by SIMIndex.Length but indexes
                        // WallTypeID, so the two arrays must be the same length.
                        for (var index2 = 0; index2 < this.NORRATROWallType.SIMIndex.Length; ++index2)
                        {
                            if (this.NORRATROWallType.WallTypeID[index2] == this.NORRATROWall.MdlWallTypeID[index][index1])
                            {
                                this.NORRATROWall.SIMTypeIndex[index][index1] = this.NORRATROWallType.SIMIndex[index2];
                            }
                        }

                        // This uses the same ID * 1000 + floor index scheme as
                        // NORRATROGrid.MdlGridID, which is what lets the lookup below match a wall
                        // to its grid on the same floor.
                        this.NORRATROWall.MdlGridID[index][index1] =
                            Convert.ToInt64(((IDataRecord)reader3)[num3].ToString()) * 1000L + index;
                        ++num3;
                        this.NORRATROWall.MdlWallOffSet[index][index1] =
                            Convert.ToInt32(((IDataRecord)reader3)[num3].ToString());
                        ++num3;
                        this.NORRATROWall.MdlStartTopZOff[index][index1] =
                            Convert.ToInt32(((IDataRecord)reader3)[num3].ToString());
                        ++num3;
                        this.NORRATROWall.MdlEndTopZOff[index][index1] =
                            Convert.ToInt32(((IDataRecord)reader3)[num3].ToString());
                        ++num3;
                        this.NORRATROWall.MdlBottomZoff[index][index1] =
                            Convert.ToInt32(((IDataRecord)reader3)[num3].ToString());
                        ++num3;
                        this.NORRATROWall.MdlWallIsSlop[index][index1] =
                            Convert.ToInt32(((IDataRecord)reader3)[num3].ToString());
                        // A wall whose grid is not found on this floor keeps default locations,
                        // IDs and length, and gets no bottom nodes.
                        for (var index6 = 0; index6 < this.NORRATROGrid.MdlGridID[index].Length; ++index6)
                        {
                            if (this.NORRATROWall.MdlGridID[index][index1] == this.NORRATROGrid.MdlGridID[index][index6])
                            {
                                this.NORRATROWall.MdlWallStartLoc[index][index1] =
                                    new Point(this.NORRATROGrid.MdlStartLoc[index][index6]);
                                this.NORRATROWall.MdlWallEndLoc[index][index1] =
                                    new Point(this.NORRATROGrid.MdlEndLoc[index][index6]);
                                this.NORRATROWall.MdlWallStartID[index][index1] = this.NORRATROGrid.MdlStartPointID[index][index6];
                                var mdlWallOffSet = this.NORRATROWall.MdlWallOffSet[index][index1];
                                this.NORRATROWall.MdlRise[index][index1] = this.NORRATROGrid.MdlRise[index][index6];
                                var num5 = 1;
                                if (this.NORRATROGrid.MdlRise[index][index6] < 0.0)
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
                                    if (Math.Abs(this.NORRATROGrid.MdlRise[index][index6]) < 0.001)
                                    {
                                        var pt = this.NORRATROWall.MdlWallEndLoc[index][index1] -
                                                 this.NORRATROWall.MdlWallStartLoc[index][index1];
                                        Point.GetNormalizedVector(ref pt);
                                        var vertVector = Point.GetVertVector(pt);
                                        this.NORRATROWall.MdlWallStartLoc[index][index1].x +=
                                            mdlWallOffSet * vertVector.x;
                                        this.NORRATROWall.MdlWallStartLoc[index][index1].y +=
                                            mdlWallOffSet * vertVector.y;
                                        this.NORRATROWall.MdlWallEndLoc[index][index1].x +=
                                            mdlWallOffSet * vertVector.x;
                                        this.NORRATROWall.MdlWallEndLoc[index][index1].y +=
                                            mdlWallOffSet * vertVector.y;
                                    }
                                    else
                                    {
                                        // For an arc, each end moves along its own radius, so the
                                        // wall stays concentric with the grid. The rise is then
                                        // recomputed from the new radius and chord and keeps the
                                        // sign of the grid's rise.
                                        var mdlCenterLoc = this.NORRATROGrid.MdlCenterLoc[index][index6];
                                        var point = this.NORRATROWall.MdlWallStartLoc[index][index1] - mdlCenterLoc;
                                        var pt2 = this.NORRATROWall.MdlWallEndLoc[index][index1] - mdlCenterLoc;
                                        var pt = this.NORRATROWall.MdlWallEndLoc[index][index1] -
                                                 this.NORRATROWall.MdlWallStartLoc[index][index1];
                                        Point.GetNormalizedVector(ref pt);
                                        Point.GetNormalizedVector(ref point);
                                        Point.GetNormalizedVector(ref pt2);
                                        this.NORRATROWall.MdlWallStartLoc[index][index1] +=
                                            point * (double)mdlWallOffSet;
                                        this.NORRATROWall.MdlWallEndLoc[index][index1] +=
                                            pt2 * (double)mdlWallOffSet;
                                        var length1 =
                                            (this.NORRATROWall.MdlWallStartLoc[index][index1] - mdlCenterLoc).Length;
                                        var length2 =
                                            (this.NORRATROWall.MdlWallEndLoc[index][index1] -
                                             this.NORRATROWall.MdlWallStartLoc[index][index1]).Length;
                                        // This is the same sagitta formula as for grids: r -
                                        // sqrt(r² - (c/2)²). With r = 5100 and c = 6120 it gives
                                        // 5100 - 4080 = 1020.
                                        var num6 = length1 - Math.Sqrt(length1 * length1 - length2 / 2.0 * (length2 / 2.0));
                                        this.NORRATROWall.MdlRise[index][index1] = num6 * (double)num5;
                                    }
                                }

                                this.NORRATROWall.MdlWallEndID[index][index1] = this.NORRATROGrid.MdlEndPointID[index][index6];
                                this.NORRATROWall.SIMStartIndex[index][index1] =
                                    this.NORRATROGrid.SIMStartIndex[index][index6];
                                this.NORRATROWall.SIMEndIndex[index][index1] = this.NORRATROGrid.SIMEndIndex[index][index6];
                                var startPointId = this.NORRATROGrid.MdlStartPointID[index][index6];
                                var mdlEndPointId = this.NORRATROGrid.MdlEndPointID[index][index6];
                                var mdlStartLoc = this.NORRATROGrid.MdlStartLoc[index][index6];
                                var mdlEndLoc = this.NORRATROGrid.MdlEndLoc[index][index6];
                                var num7 = -1;
                                var num8 = -1;
                                // Bottom nodes are matched by position within 10 units on each
                                // axis, not by ID. The matching uses the grid's unshifted ends.
                                // The last node that matches wins. Note this searches node slot
                                // index, whereas the grids used slot index + 1.
                                for (var index7 = 0; index7 < this.NORRATRONode.MdlNodeID[index].Length; ++index7)
                                {
                                    if (Math.Abs(mdlStartLoc.x - this.NORRATRONode.MdlNodeLoc[index][index7].x) < 10.0 &&
                                        Math.Abs(mdlStartLoc.y - this.NORRATRONode.MdlNodeLoc[index][index7].y) < 10.0)
                                    {
                                        num7 = index7;
                                    }

                                    if (Math.Abs(mdlEndLoc.x - this.NORRATRONode.MdlNodeLoc[index][index7].x) < 10.0 &&
                                        Math.Abs(mdlEndLoc.y - this.NORRATRONode.MdlNodeLoc[index][index7].y) < 10.0)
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
                                    var index7 = this.NORRATRONode.MdlNodeID[index].Length;
                                    Array.Resize<long>(ref this.NORRATRONode.MdlNodeID[index],
                                        this.NORRATRONode.MdlNodeID[index].Length + 1);
                                    Array.Resize<int>(ref this.NORRATRONode.SIMIndex[index],
                                        this.NORRATRONode.SIMIndex[index].Length + 1);
                                    Array.Resize<Point>(ref this.NORRATRONode.MdlNodeLoc[index],
                                        this.NORRATRONode.MdlNodeLoc[index].Length + 1);
                                    Array.Resize<int>(ref this.NORRATRONode.IsAdd[index],
                                        this.NORRATRONode.IsAdd[index].Length + 1);
                                    this.NORRATRONode.MdlNodeID[index][index7] = startPointId - 1L;
                                    // SIM indexes are 1-based and unique across floors, because
                                    // MdlTotalNum counts every node that has been added.
                                    this.NORRATRONode.SIMIndex[index][index7] = this.NORRATRONode.MdlTotalNum + 1;
                                    ++this.NORRATRONode.MdlTotalNum;
                                    this.NORRATRONode.MdlNodeLoc[index][index7] =
                                        new Point(this.NORRATROWall.MdlWallStartLoc[index][index1]);
                                    this.NORRATRONode.MdlNodeLoc[index][index7].z = this.FloorData.LevelB[index];
                                    this.NORRATRONode.IsAdd[index][index7] = 1;
                                    this.NORRATROWall.MdlBottomWallStartID[index][index1] =
                                        this.NORRATRONode.MdlNodeID[index][index7];
                                    this.NORRATROWall.SIMBottomStartIndex[index][index1] =
                                        this.NORRATRONode.SIMIndex[index][index7];
                                    this.NORRATROWall.MdlBottomWallStartLoc[index][index1] =
                                        new Point(this.NORRATRONode.MdlNodeLoc[index][index7]);
                                }
                                else
                                {
                                    this.NORRATROWall.MdlBottomWallStartID[index][index1] =
                                        this.NORRATRONode.MdlNodeID[index][num7];
                                    this.NORRATROWall.SIMBottomStartIndex[index][index1] =
                                        this.NORRATRONode.SIMIndex[index][num7];
                                    // When a node already exists, the bottom location uses the
                                    // grid's unshifted point with z forced to LevelB, not the
                                    // offset wall point.
                                    this.NORRATROWall.MdlBottomWallStartLoc[index][index1] = new Point(mdlStartLoc);
                                    this.NORRATROWall.MdlBottomWallStartLoc[index][index1].z =
                                        this.FloorData.LevelB[index];
                                }

                                if (num8 == -1)
                                {
                                    var index7 = this.NORRATRONode.MdlNodeID[index].Length;
                                    Array.Resize<long>(ref this.NORRATRONode.MdlNodeID[index],
                                        this.NORRATRONode.MdlNodeID[index].Length + 1);
                                    Array.Resize<int>(ref this.NORRATRONode.SIMIndex[index],
                                        this.NORRATRONode.SIMIndex[index].Length + 1);
                                    Array.Resize<Point>(ref this.NORRATRONode.MdlNodeLoc[index],
                                        this.NORRATRONode.MdlNodeLoc[index].Length + 1);
                                    Array.Resize<int>(ref this.NORRATRONode.IsAdd[index],
                                        this.NORRATRONode.IsAdd[index].Length + 1);
                                    this.NORRATRONode.MdlNodeID[index][index7] = mdlEndPointId - 1L;
                                    this.NORRATRONode.SIMIndex[index][index7] = this.NORRATRONode.MdlTotalNum + 1;
                                    ++this.NORRATRONode.MdlTotalNum;
                                    this.NORRATRONode.MdlNodeLoc[index][index7] =
                                        new Point(this.NORRATROWall.MdlWallEndLoc[index][index1]);
                                    this.NORRATRONode.MdlNodeLoc[index][index7].z = this.FloorData.LevelB[index];
                                    this.NORRATRONode.IsAdd[index][index7] = 1;
                                    this.NORRATROWall.MdlBottomWallEndID[index][index1] =
                                        this.NORRATRONode.MdlNodeID[index][index7];
                                    this.NORRATROWall.SIMBottomEndIndex[index][index1] =
                                        this.NORRATRONode.SIMIndex[index][index7];
                                    this.NORRATROWall.MdlBottomWallEndLoc[index][index1] =
                                        new Point(this.NORRATRONode.MdlNodeLoc[index][index7]);
                                }
                                else
                                {
                                    this.NORRATROWall.MdlBottomWallEndID[index][index1] = this.NORRATRONode.MdlNodeID[index][num8];
                                    this.NORRATROWall.SIMBottomEndIndex[index][index1] = this.NORRATRONode.SIMIndex[index][num8];
                                    this.NORRATROWall.MdlBottomWallEndLoc[index][index1] = new Point(mdlEndLoc);
                                    this.NORRATROWall.MdlBottomWallEndLoc[index][index1].z =
                                        this.FloorData.LevelB[index];
                                }

                                // The top ends are raised by their own Z offsets after the bottom
                                // nodes are fixed, so the bottom nodes are not affected. The
                                // length below is measured in 3D and therefore includes any slope
                                // between the two top offsets.
                                this.NORRATROWall.MdlWallStartLoc[index][index1].z +=
                                    this.NORRATROWall.MdlStartTopZOff[index][index1];
                                this.NORRATROWall.MdlWallEndLoc[index][index1].z +=
                                    this.NORRATROWall.MdlEndTopZOff[index][index1];
                                var pt3 = this.NORRATROWall.MdlWallEndLoc[index][index1] -
                                          this.NORRATROWall.MdlWallStartLoc[index][index1];
                                // The length is stored in an int array, so the fractional part is
                                // dropped.
                                this.NORRATROWall.MdlWallLength[index][index1] = pt3.Length;
                                break;
                            }
                        }
                    }
                }
            }
        }
    }
}
