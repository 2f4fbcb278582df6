/*
 * Loads grid lines, wall sections and wall segments from a SQLite model into the parallel arrays
 * of YJKGrid, YJKWallType and YJKWall, both as flat totals and as per-floor jagged arrays indexed
 * by the floor's position in YJKMdlFloor. ReadPretblGrid resolves each floor grid's end points to
 * locations and SIM indexes from YJKNode, and takes arc data from YJKAxis to compute a signed
 * rise. ReadPretblWallSeg depends on those per-floor grid arrays. It matches each wall to its grid
 * by composite ID, copies and offsets the grid geometry, and takes the type's SIM index from
 * YJKWallType. It also appends bottom nodes to YJKNode when no existing node lies near a grid end.
 * YJKMdlFloor, YJKNode, YJKAxis and YJKWallType.SIMIndex must already hold data, and
 * ReadPretblGrid must run before ReadPretblWallSeg.
 */
using System;
using System.Data.SQLite;


namespace TORLAREL
{
    public partial class ReadYJK
    {
        /// <summary>
        /// Fills the total grid arrays from GridSql, skipping rows whose third column is -1. It
        /// then fills the per-floor grid arrays with composite IDs, end locations, SIM indexes and,
        /// for arcs, a center and signed rise.
        /// </summary>
        public void ReadPretblGrid() 
        {
            // The value from QueryInt is replaced by the filtered count computed just below, so
            // only the filtered count sizes the total arrays.
            int gridCount;
            gridCount = sqlHelper.QueryInt(GridSql);
            // This first pass only counts rows. It must use the same -1 test as the second pass,
            // or the arrays would be sized differently from the number of rows stored.
            SQLiteDataReader countReader = sqlHelper.RunPrefixedQuery(GridSql);
            int filteredCount = 0;
            // Column 2 is parsed as an int, and rows where it equals -1 are left out of both the
            // count and the stored data.
            while (countReader.Read()) if (Convert.ToInt32(countReader[2]
                .ToString()) != -1)
            {
                ++filteredCount;
            }
            gridCount = filteredCount;
            // The counting reader is closed before the second pass opens a new reader on the same
            // query.
            countReader.Close();

            #region 读取总轴网信息
            // Every total array below has exactly gridCount entries, so GridNum always matches
            // their length.
            this.YJKGrid.GridNum = gridCount;
            this.YJKGrid.GridID = new long[this.YJKGrid.GridNum];
            this.YJKGrid.GridNo = new int[this.YJKGrid.GridNum];
            this.YJKGrid.StdFlrID = new long[this.YJKGrid.GridNum];
            this.YJKGrid.StartPointID = new long[this.YJKGrid.GridNum];
            this.YJKGrid.EndPointID = new long[this.YJKGrid.GridNum];
            this.YJKGrid.AxisID = new long[this.YJKGrid.GridNum];
            this.YJKGrid.IsArc = new int[this.YJKGrid.GridNum];
            this.YJKGrid.CenterID = new long[this.YJKGrid.GridNum];
            // The outer per-floor arrays have one slot per model floor. Inner arrays are created
            // only for floors that have grids, so a floor with none keeps a null entry in every
            // one of them.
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
            // gridIndex counts only the rows kept by the -1 filter, so stored rows are packed with
            // no gaps.
            int gridIndex = 0;
            var gridReader = sqlHelper.RunPrefixedQuery(GridSql);
            // This re-runs the same query. Stopping at gridCount keeps gridIndex in bounds if the row
            // set has changed between the two passes.
            while (gridReader.Read() && gridIndex < gridCount)
            {
                // This is the same filter as the counting pass. Skipped rows do not advance
                // gridIndex.
                if (Convert.ToInt32(gridReader[2].ToString()) !=
                    -1)
                {
                    // Columns are read in a fixed order: ID, number, standard floor ID, start
                    // point, end point and axis. Each value is parsed through Convert.ToInt32, so
                    // a value outside the int range throws OverflowException.
                    var idx = 0;
                    this.YJKGrid.GridID[gridIndex] = Convert.ToInt32(gridReader[idx].ToString());
                    ++idx;
                    this.YJKGrid.GridNo[gridIndex] = Convert.ToInt32(gridReader[idx].ToString());
                    ++idx;
                    this.YJKGrid.StdFlrID[gridIndex] = Convert.ToInt32(gridReader[idx].ToString());
                    ++idx;
                    this.YJKGrid.StartPointID[gridIndex] = Convert.ToInt32(gridReader[idx].ToString());
                    ++idx;
                    this.YJKGrid.EndPointID[gridIndex] = Convert.ToInt32(gridReader[idx].ToString());
                    ++idx;
                    this.YJKGrid.AxisID[gridIndex] = Convert.ToInt32(gridReader[idx].ToString());
                    // Linear search of YJKAxis for this grid's axis, where the first match wins.
                    // If no axis matches, IsArc and CenterID stay 0 from allocation.
                    for (var index2 = 0; index2 < this.YJKAxis.AxisID.Length; ++index2)
                    {
                        if (this.YJKGrid.AxisID[gridIndex] == this.YJKAxis.AxisID[index2])
                        {
                            this.YJKGrid.IsArc[gridIndex] = this.YJKAxis.IsArc[index2];
                            if (this.YJKGrid.IsArc[gridIndex] == 1)
                            {
                                // For an arc axis, the center ID is taken from the axis start
                                // point ID.
                                this.YJKGrid.CenterID[gridIndex] = this.YJKAxis.StartPointID[index2];
                                break;
                            }

                            break;
                        }
                    }

                    ++gridIndex;
                }
            }
            gridReader.Close();

            #endregion
            #region 用楼层编号查找对应楼的轴网信息

            // Per-floor pass: each model floor is queried by its StdFloorID, and its grids are
            // stored in that floor's slot.
            for (var stdFloorsIndex = 0; stdFloorsIndex < this.YJKMdlFloor.FloorNum; ++stdFloorsIndex)
            {
                // The query text comes from the string table with the standard floor ID appended.
                // The first column of its first row is taken as the number of grids on that floor.
                var sql = TextResources.StringTable.DecodeLookup(7302) +
                          this.YJKMdlFloor.StdFloorID[stdFloorsIndex].ToString();
                var floorCountReader = sqlHelper.RunQuery(sql);
                floorCountReader.Read();
                var floorGridCount = Convert.ToInt32(floorCountReader[0].ToString());
                floorCountReader.Close();

                // A count of 0 skips allocation, which leaves the null inner entries described
                // above.
                if (floorGridCount != 0)
                {
                    this.YJKGrid.MdlGridID[stdFloorsIndex] = new long[floorGridCount];
                    this.YJKGrid.MdlAxisID[stdFloorsIndex] = new long[floorGridCount];
                    this.YJKGrid.MdlStartPointID[stdFloorsIndex] = new long[floorGridCount];
                    this.YJKGrid.MdlEndPointID[stdFloorsIndex] = new long[floorGridCount];
                    this.YJKGrid.SIMStartIndex[stdFloorsIndex] = new int[floorGridCount];
                    this.YJKGrid.SIMEndIndex[stdFloorsIndex] = new int[floorGridCount];
                    this.YJKGrid.MdlStartLoc[stdFloorsIndex] = new Point[floorGridCount];
                    this.YJKGrid.MdlEndLoc[stdFloorsIndex] = new Point[floorGridCount];
                    this.YJKGrid.MdlIsArc[stdFloorsIndex] = new int[floorGridCount];
                    this.YJKGrid.MdlCenterPointID[stdFloorsIndex] = new long[floorGridCount];
                    this.YJKGrid.MdlCenterLoc[stdFloorsIndex] = new Point[floorGridCount];
                    this.YJKGrid.MdlRise[stdFloorsIndex] = new double[floorGridCount];
                    var sql2 =
                        TextResources.StringTable.DecodeLookup(7398) +
                        this.YJKMdlFloor.StdFloorID[stdFloorsIndex].ToString();
                    // Exactly floorGridCount rows are read from this second query, so it has to
                    // return rows in the same number as the count query reported.
                    var floorGridReader = sqlHelper.RunQuery(sql2);
                    for (var index1 = 0; index1 < floorGridCount; ++index1)
                    {
                        floorGridReader.Read();
                        // Grid IDs are stored as the database ID times 1000 plus the floor index.
                        // For example, ID 37 on floor index 2 becomes 37002. Point IDs below add
                        // one more, so point 15 on floor index 2 becomes 15003.
                        this.YJKGrid.MdlGridID[stdFloorsIndex][index1] =
                            Convert.ToInt64(floorGridReader[0].ToString()) * 1000L +
                            stdFloorsIndex;
                        this.YJKGrid.MdlStartPointID[stdFloorsIndex][index1] =
                            Convert.ToInt64(floorGridReader[3].ToString()) * 1000L + stdFloorsIndex + 1L;
                        this.YJKGrid.MdlEndPointID[stdFloorsIndex][index1] =
                            Convert.ToInt64(floorGridReader[4].ToString()) * 1000L + stdFloorsIndex + 1L;
                        // The axis ID is kept unscaled because it is compared against the raw IDs
                        // in YJKAxis.
                        this.YJKGrid.MdlAxisID[stdFloorsIndex][index1] =
                            Convert.ToInt64(floorGridReader[5].ToString());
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

                        // Same lookup as for the start point, applied to the end point. An
                        // unmatched end leaves MdlEndLoc at its default and SIMEndIndex at 0.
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
                        // First matching axis decides the arc flag. If no axis matches, MdlIsArc
                        // and MdlRise stay 0.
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
                                    // Finds the center node's location. If none matches,
                                    // MdlCenterLoc keeps its default Point and the radius below is
                                    // measured to that default.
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

                                    // Radius is the planar distance from the grid's start location
                                    // to the center. Only x and y are used.
                                    var radius =
                                        Math.Sqrt(
                                            Math.Pow(
                                                this.YJKGrid.MdlStartLoc[stdFloorsIndex][index1].x -
                                                this.YJKGrid.MdlCenterLoc[stdFloorsIndex][index1].x, 2.0) +
                                            Math.Pow(
                                                this.YJKGrid.MdlStartLoc[stdFloorsIndex][index1].y -
                                                this.YJKGrid.MdlCenterLoc[stdFloorsIndex][index1].y, 2.0));
                                    // Chord is the planar distance between the start and end
                                    // locations.
                                    var chord =
                                        Math.Sqrt(
                                            Math.Pow(
                                                this.YJKGrid.MdlStartLoc[stdFloorsIndex][index1].x -
                                                this.YJKGrid.MdlEndLoc[stdFloorsIndex][index1].x, 2.0) +
                                            Math.Pow(
                                                this.YJKGrid.MdlStartLoc[stdFloorsIndex][index1].y -
                                                this.YJKGrid.MdlEndLoc[stdFloorsIndex][index1].y, 2.0));
                                    // Sagitta of the arc: with radius r and chord c,
                                    // the rise is r - sqrt(r² - c²/4). For r = 5000 and c = 6000:
                                    // sqrt(25000000 - 9000000) = 4000, so the rise is 1000. If the
                                    // chord is longer than twice the radius, the root is NaN and
                                    // that NaN becomes the rise.
                                    var centerToChord = Math.Sqrt(radius * radius - chord * chord / 4.0);
                                    this.YJKGrid.MdlRise[stdFloorsIndex][index1] = radius - centerToChord;
                                    // The sign of the rise comes from the cross product of the
                                    // chord vector and the start-to-center vector. For start
                                    // (0,0), end (6000,0) and center (3000,4000), the cross
                                    // product is 6000·4000 − 0·3000 = 24000000 > 0. The rise of
                                    // 1000 from radius 5000 and chord 6000 therefore becomes
                                    // −1000.
                                    var chordX = this.YJKGrid.MdlEndLoc[stdFloorsIndex][index1].x -
                                             this.YJKGrid.MdlStartLoc[stdFloorsIndex][index1].x;
                                    var chordY = this.YJKGrid.MdlEndLoc[stdFloorsIndex][index1].y -
                                               this.YJKGrid.MdlStartLoc[stdFloorsIndex][index1].y;
                                    var toCenterX = this.YJKGrid.MdlCenterLoc[stdFloorsIndex][index1].x -
                                             this.YJKGrid.MdlStartLoc[stdFloorsIndex][index1].x;
                                    var toCenterY = this.YJKGrid.MdlCenterLoc[stdFloorsIndex][index1].y -
                                               this.YJKGrid.MdlStartLoc[stdFloorsIndex][index1].y;
                                    if (chordX * toCenterY - chordY * toCenterX > 0.0)
                                    {
                                        this.YJKGrid.MdlRise[stdFloorsIndex][index1] *= -1.0;
                                    }

                                    // Leaves the axis search once the arc has been processed, so
                                    // later axes with the same ID are ignored.
                                    break;
                                }

                                // A matched straight axis gets a rise of exactly 0, which
                                // ReadPretblWallSeg treats as straight through its 0.001 test.
                                this.YJKGrid.MdlRise[stdFloorsIndex][index1] = 0.0;
                                break;
                            }
                        }
                    }
                    floorGridReader.Close();
                }
            }

            #endregion
        }

        /// <summary>
        /// Fills the YJKWallType arrays from WallSectSql. The columns are read in the order ID,
        /// number, material, kind, B and H. This method does not set YJKWallType.SIMIndex, which
        /// ReadPretblWallSeg reads.
        /// </summary>
        public void ReadPretblWallSect() 
        {
            // The arrays are sized from this count. If the query returns fewer rows, the trailing
            // entries stay 0. Extra rows are ignored by the guard in the loop.
            var wallTypeCount = sqlHelper.QueryInt(WallSectSql);

            #region Read WallSection

            var reader = sqlHelper.RunPrefixedQuery(WallSectSql);
            this.YJKWallType.WallTypeNum = wallTypeCount;
            this.YJKWallType.WallTypeID = new long[this.YJKWallType.WallTypeNum];
            this.YJKWallType.WallTypeNo = new int[this.YJKWallType.WallTypeNum];
            this.YJKWallType.WallTypeMat = new int[this.YJKWallType.WallTypeNum];
            this.YJKWallType.WallTypeKind = new int[this.YJKWallType.WallTypeNum];
            this.YJKWallType.WallTypeB = new int[this.YJKWallType.WallTypeNum];
            this.YJKWallType.WallTypeH = new int[this.YJKWallType.WallTypeNum];
            var i = 0;

            // Stopping at wallTypeCount keeps i inside the arrays even if the prefixed query
            // returns more rows than the count.
            while (reader.Read() && i < wallTypeCount)
            {
                var index = 0;
                this.YJKWallType.WallTypeID[i] = Convert.ToInt32(reader[index].ToString());
                ++index;
                this.YJKWallType.WallTypeNo[i] = Convert.ToInt32(reader[index].ToString());
                ++index;
                this.YJKWallType.WallTypeMat[i] = Convert.ToInt32(reader[index].ToString());
                ++index;
                this.YJKWallType.WallTypeKind[i] = Convert.ToInt32(reader[index].ToString());
                ++index;
                this.YJKWallType.WallTypeB[i] = Convert.ToInt32(reader[index].ToString());
                ++index;
                this.YJKWallType.WallTypeH[i] = Convert.ToInt32(reader[index].ToString());
                ++i;
            }
            reader.Close();

            #endregion
        }

        /// <summary>
        /// Fills the total wall arrays from WallSegSql. It then builds per-floor walls whose
        /// geometry comes from the matching grid in YJKGrid, offset as the wall requires. For grid
        /// ends that have no existing node nearby, it adds bottom nodes to YJKNode.
        /// </summary>
        public void ReadPretblWallSeg() 
        {
            // The total arrays are sized from QueryInt. Unlike ReadPretblGrid, no rows are
            // filtered out here.
            var wallCount = sqlHelper.QueryInt(WallSegSql);
            var reader = sqlHelper.RunPrefixedQuery(WallSegSql);
            this.YJKWall.WallNum = wallCount;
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
            // As with grids, a floor with no walls keeps null inner entries in every per-floor
            // wall array.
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
            var i = 0;
            // Thirteen columns are read per row. The first ten are parsed as ints and the last
            // three (bottom offset, start extend, end extend) as doubles.
            while (reader.Read() && i < wallCount)
            {
                var idx = 0;
                this.YJKWall.WallID[i] = Convert.ToInt32(reader[idx].ToString());
                ++idx;
                this.YJKWall.WallNo[i] = Convert.ToInt32(reader[idx].ToString());
                ++idx;
                this.YJKWall.StdFlrID[i] = Convert.ToInt32(reader[idx].ToString());
                ++idx;
                this.YJKWall.WallTypeID[i] = Convert.ToInt32(reader[idx].ToString());
                ++idx;
                this.YJKWall.GridID[i] = Convert.ToInt32(reader[idx].ToString());
                ++idx;
                this.YJKWall.WallOffset[i] = Convert.ToInt32(reader[idx].ToString());
                ++idx;
                this.YJKWall.WallStartTopZOff[i] = Convert.ToInt32(reader[idx].ToString());
                ++idx;
                this.YJKWall.WallEndTopZOff[i] = Convert.ToInt32(reader[idx].ToString());
                ++idx;
                this.YJKWall.WallBottomZOff[i] = Convert.ToInt32(reader[idx].ToString());
                ++idx;
                this.YJKWall.WallIsSlop[i] = Convert.ToInt32(reader[idx].ToString());
                ++idx;
                this.YJKWall.WallBottomOffset[i] = Convert.ToDouble(reader[idx].ToString());
                ++idx;
                this.YJKWall.WallStartExtend[i] = Convert.ToDouble(reader[idx].ToString());
                ++idx;
                this.YJKWall.WallEndExtend[i] = Convert.ToDouble(reader[idx].ToString());
                ++idx;
                ++i;
            }
            reader.Close();

            // Per-floor pass: each model floor is queried by its StdFloorID, and its walls are
            // stored in that floor's slot.
            for (var index = 0; index < this.YJKMdlFloor.FloorNum; ++index)
            {
                // String-table query text plus the standard floor ID. The first column of its
                // first row is the number of walls on that floor.
                var sql = TextResources.StringTable.DecodeLookup(7480) +
                          this.YJKMdlFloor.StdFloorID[index].ToString();
                var floorCountReader = sqlHelper.RunQuery(sql);
                floorCountReader.Read();
                var floorWallCount = Convert.ToInt32(floorCountReader[0].ToString());
                floorCountReader.Close();

                if (floorWallCount != 0)
                {
                    this.YJKWall.MdlWallID[index] = new long[floorWallCount];
                    this.YJKWall.MdlWallTypeID[index] = new long[floorWallCount];
                    this.YJKWall.SIMTypeIndex[index] = new int[floorWallCount];
                    this.YJKWall.MdlGridID[index] = new long[floorWallCount];
                    this.YJKWall.MdlWallOffSet[index] = new int[floorWallCount];
                    this.YJKWall.MdlStartTopZOff[index] = new int[floorWallCount];
                    this.YJKWall.MdlEndTopZOff[index] = new int[floorWallCount];
                    this.YJKWall.MdlBottomZoff[index] = new int[floorWallCount];
                    this.YJKWall.MdlWallIsSlop[index] = new int[floorWallCount];
                    this.YJKWall.MdlWallStartID[index] = new long[floorWallCount];
                    this.YJKWall.MdlWallEndID[index] = new long[floorWallCount];
                    this.YJKWall.SIMStartIndex[index] = new int[floorWallCount];
                    this.YJKWall.SIMEndIndex[index] = new int[floorWallCount];
                    this.YJKWall.MdlWallStartLoc[index] = new Point[floorWallCount];
                    this.YJKWall.MdlWallEndLoc[index] = new Point[floorWallCount];
                    this.YJKWall.MdlBottomWallStartID[index] = new long[floorWallCount];
                    this.YJKWall.MdlBottomWallEndID[index] = new long[floorWallCount];
                    this.YJKWall.SIMBottomStartIndex[index] = new int[floorWallCount];
                    this.YJKWall.SIMBottomEndIndex[index] = new int[floorWallCount];
                    this.YJKWall.MdlBottomWallStartLoc[index] = new Point[floorWallCount];
                    this.YJKWall.MdlBottomWallEndLoc[index] = new Point[floorWallCount];
                    this.YJKWall.MdlWallLength[index] = new int[floorWallCount];
                    this.YJKWall.MdlWallNo[index] = new int[floorWallCount];
                    this.YJKWall.MdlWallStdFlrID[index] = new long[floorWallCount];
                    this.YJKWall.MdlRise[index] = new double[floorWallCount];
                    // Exactly floorWallCount rows are read from this second query, in the column
                    // order used below.
                    var sql2 = TextResources.StringTable.DecodeLookup(7582) +
                               this.YJKMdlFloor.StdFloorID[index].ToString();
                    var floorWallReader = sqlHelper.RunQuery(sql2);
                    for (var index1 = 0; index1 < floorWallCount; ++index1)
                    {
                        floorWallReader.Read();
                        var idx = 0;
                        // Wall IDs use the same ID times 1000 plus floor index scheme as grid IDs,
                        // with no +1.
                        this.YJKWall.MdlWallID[index][index1] =
                            Convert.ToInt64(floorWallReader[idx].ToString()) * 1000L + index;
                        ++idx;
                        this.YJKWall.MdlWallNo[index][index1] = Convert.ToInt32(floorWallReader[idx].ToString());
                        ++idx;
                        this.YJKWall.MdlWallStdFlrID[index][index1] =
                            Convert.ToInt32(floorWallReader[idx].ToString());
                        ++idx;
                        this.YJKWall.MdlWallTypeID[index][index1] =
                            Convert.ToInt32(floorWallReader[idx].ToString());
                        ++idx;
                        // The loop bound is YJKWallType.SIMIndex.Length, but it indexes
                        // WallTypeID, so WallTypeID needs at least that many entries. There is no
                        // break, so the last matching type wins. With no match, SIMTypeIndex stays
                        // 0.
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
                            Convert.ToInt64(floorWallReader[idx].ToString()) * 1000L + index;
                        ++idx;
                        this.YJKWall.MdlWallOffSet[index][index1] =
                            Convert.ToInt32(floorWallReader[idx].ToString());
                        ++idx;
                        this.YJKWall.MdlStartTopZOff[index][index1] =
                            Convert.ToInt32(floorWallReader[idx].ToString());
                        ++idx;
                        this.YJKWall.MdlEndTopZOff[index][index1] =
                            Convert.ToInt32(floorWallReader[idx].ToString());
                        ++idx;
                        this.YJKWall.MdlBottomZoff[index][index1] =
                            Convert.ToInt32(floorWallReader[idx].ToString());
                        ++idx;
                        this.YJKWall.MdlWallIsSlop[index][index1] =
                            Convert.ToInt32(floorWallReader[idx].ToString());
                        // Searches this floor's grids, which requires a non-null YJKGrid.MdlGridID
                        // entry for every floor that has walls. With no match, the wall's
                        // locations, end IDs, SIM indexes, bottom nodes and length all stay at
                        // their defaults, and no nodes are added.
                        for (var index6 = 0; index6 < this.YJKGrid.MdlGridID[index].Length; ++index6)
                        {
                            if (this.YJKWall.MdlGridID[index][index1] == this.YJKGrid.MdlGridID[index][index6])
                            {
                                this.YJKWall.MdlWallStartLoc[index][index1] =
                                    new Point(this.YJKGrid.MdlStartLoc[index][index6]);
                                this.YJKWall.MdlWallEndLoc[index][index1] =
                                    new Point(this.YJKGrid.MdlEndLoc[index][index6]);
                                this.YJKWall.MdlWallStartID[index][index1] = this.YJKGrid.MdlStartPointID[index][index6];
                                // The wall starts with the grid's rise. riseSign keeps the grid's
                                // sign so that an arc rise recomputed after offsetting can be
                                // signed the same way.
                                var mdlWallOffSet = this.YJKWall.MdlWallOffSet[index][index1];
                                this.YJKWall.MdlRise[index][index1] = this.YJKGrid.MdlRise[index][index6];
                                var riseSign = 1;
                                if (this.YJKGrid.MdlRise[index][index6] < 0.0)
                                {
                                    riseSign = -1;
                                }

                                // A zero offset keeps the grid's locations and rise unchanged.
                                if (mdlWallOffSet != 0)
                                {
                                    // A grid is treated as straight when its rise is below 0.001
                                    // in magnitude. Both ends are then shifted by the offset along
                                    // the vector GetVertVector returns for the unit direction from
                                    // start to end, so the wall stays parallel to the grid.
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
                                        // Arc grid: each end moves along its own unit vector from
                                        // the center, so a positive offset moves it away from the
                                        // center and a negative one moves it toward it. Both ends
                                        // then stay on a circle concentric with the grid.
                                        var mdlCenterLoc = this.YJKGrid.MdlCenterLoc[index][index6];
                                        var startRadial = this.YJKWall.MdlWallStartLoc[index][index1] - mdlCenterLoc;
                                        var endRadial = this.YJKWall.MdlWallEndLoc[index][index1] - mdlCenterLoc;
                                        var pt = this.YJKWall.MdlWallEndLoc[index][index1] -
                                                 this.YJKWall.MdlWallStartLoc[index][index1];
                                        Point.GetNormalizedVector(ref pt);
                                        Point.GetNormalizedVector(ref startRadial);
                                        Point.GetNormalizedVector(ref endRadial);
                                        this.YJKWall.MdlWallStartLoc[index][index1] +=
                                            startRadial * mdlWallOffSet;
                                        this.YJKWall.MdlWallEndLoc[index][index1] +=
                                            endRadial * mdlWallOffSet;
                                        // The radius and chord are recomputed after the shift. For
                                        // a grid with radius 5000 and chord 6000, an offset of 500
                                        // gives radius 5500 and chord 6600. The rise is then 5500
                                        // − sqrt(30250000 − 10890000) = 5500 − 4400 = 1100.
                                        var radius =
                                            (this.YJKWall.MdlWallStartLoc[index][index1] - mdlCenterLoc).Length;
                                        var chord =
                                            (this.YJKWall.MdlWallEndLoc[index][index1] -
                                             this.YJKWall.MdlWallStartLoc[index][index1]).Length;
                                        var rise = radius - Math.Sqrt(radius * radius - chord / 2.0 * (chord / 2.0));
                                        // The recomputed rise is non-negative, so multiplying by
                                        // riseSign restores the side of the chord the grid's arc
                                        // bulged toward.
                                        this.YJKWall.MdlRise[index][index1] = rise * riseSign;
                                    }
                                }

                                // End ID and SIM indexes come from the grid unchanged, even when
                                // the wall's locations were offset.
                                this.YJKWall.MdlWallEndID[index][index1] = this.YJKGrid.MdlEndPointID[index][index6];
                                this.YJKWall.SIMStartIndex[index][index1] =
                                    this.YJKGrid.SIMStartIndex[index][index6];
                                this.YJKWall.SIMEndIndex[index][index1] = this.YJKGrid.SIMEndIndex[index][index6];
                                // The unoffset grid locations and point IDs are kept for the
                                // bottom-node search and for building new node IDs.
                                var startPointId = this.YJKGrid.MdlStartPointID[index][index6];
                                var mdlEndPointId = this.YJKGrid.MdlEndPointID[index][index6];
                                var mdlStartLoc = this.YJKGrid.MdlStartLoc[index][index6];
                                var mdlEndLoc = this.YJKGrid.MdlEndLoc[index][index6];
                                var startNodeIndex = -1;
                                var endNodeIndex = -1;
                                // Bottom nodes are searched in YJKNode slot index, one below the
                                // index + 1 slot the grid's top points came from. A node matches
                                // when both its x and its y are within 10 units of the grid end.
                                // There is no break, so the last match in array order wins.
                                for (var index7 = 0; index7 < this.YJKNode.MdlNodeID[index].Length; ++index7)
                                {
                                    if (Math.Abs(mdlStartLoc.x - this.YJKNode.MdlNodeLoc[index][index7].x) < 10.0 &&
                                        Math.Abs(mdlStartLoc.y - this.YJKNode.MdlNodeLoc[index][index7].y) < 10.0)
                                    {
                                        startNodeIndex = index7;
                                    }

                                    if (Math.Abs(mdlEndLoc.x - this.YJKNode.MdlNodeLoc[index][index7].x) < 10.0 &&
                                        Math.Abs(mdlEndLoc.y - this.YJKNode.MdlNodeLoc[index][index7].y) < 10.0)
                                    {
                                        endNodeIndex = index7;
                                    }
                                }

                                // No node lies near the start, so one is appended. MdlNodeID,
                                // SIMIndex, MdlNodeLoc and IsAdd for this slot are each grown by
                                // one so that they stay the same length.
                                if (startNodeIndex == -1)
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
                                    // The grid point ID minus 1 yields this slot's key scheme.
                                    // Point 15 on floor index 2 was keyed 15003, and 15003 − 1 =
                                    // 15002 = 15·1000 + 2.
                                    this.YJKNode.MdlNodeID[index][index7] = startPointId - 1L;
                                    // New nodes take the next SIM index after MdlTotalNum, and the
                                    // total is incremented. With 120 nodes so far, the new node
                                    // gets 121 and the total becomes 121.
                                    this.YJKNode.SIMIndex[index][index7] = this.YJKNode.MdlTotalNum + 1;
                                    ++this.YJKNode.MdlTotalNum;
                                    // The new node sits at the offset wall start, not the grid
                                    // start, with z set to the floor's LevelB. IsAdd = 1 marks it
                                    // as added here.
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
                                    // When an existing node matches, its ID and SIM index are
                                    // reused. The bottom location is the unoffset grid start with
                                    // z set to LevelB, not the node's stored location.
                                    this.YJKWall.MdlBottomWallStartID[index][index1] =
                                        this.YJKNode.MdlNodeID[index][startNodeIndex];
                                    this.YJKWall.SIMBottomStartIndex[index][index1] =
                                        this.YJKNode.SIMIndex[index][startNodeIndex];
                                    this.YJKWall.MdlBottomWallStartLoc[index][index1] = new Point(mdlStartLoc);
                                    this.YJKWall.MdlBottomWallStartLoc[index][index1].z =
                                        this.YJKMdlFloor.LevelB[index];
                                }

                                // Same handling for the end: a new node keyed as the grid end
                                // point ID minus 1 is appended, or the matching node is reused.
                                if (endNodeIndex == -1)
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
                                    this.YJKWall.MdlBottomWallEndID[index][index1] = this.YJKNode.MdlNodeID[index][endNodeIndex];
                                    this.YJKWall.SIMBottomEndIndex[index][index1] = this.YJKNode.SIMIndex[index][endNodeIndex];
                                    this.YJKWall.MdlBottomWallEndLoc[index][index1] = new Point(mdlEndLoc);
                                    this.YJKWall.MdlBottomWallEndLoc[index][index1].z =
                                        this.YJKMdlFloor.LevelB[index];
                                }

                                // Top z adds the wall's start and end top offsets to the z
                                // inherited from the grid's node locations. Different offsets give
                                // a sloped top edge.
                                this.YJKWall.MdlWallStartLoc[index][index1].z +=
                                    this.YJKWall.MdlStartTopZOff[index][index1];
                                this.YJKWall.MdlWallEndLoc[index][index1].z +=
                                    this.YJKWall.MdlEndTopZOff[index][index1];
                                // The length is the straight-line distance between the two top
                                // ends, including any z difference. For an arc wall it is the
                                // chord, not the arc length.
                                var wallVector = this.YJKWall.MdlWallEndLoc[index][index1] -
                                          this.YJKWall.MdlWallStartLoc[index][index1];
                                this.YJKWall.MdlWallLength[index][index1] = wallVector.Length;
                                // Only the first grid with a matching ID is used.
                                break;
                            }
                        }
                    }
                    floorWallReader.Close();
                }
            }
        }
    }
}
