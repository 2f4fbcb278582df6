/*
 * Loads shear-wall parameters, wall design results and column/brace data from the model's SQLite
 * database into shared arrays on YJKWholeWall and YJKColumn, indexed by floor and then by member.
 * Wall and column IDs carry the floor: the ID divided by 100000 must end in 0, and dropping that 0
 * gives a 1-based floor number. LoadWallData and LoadWallResults fill parallel arrays laid out
 * like YJKWholeWall.WholeWallID, so that array must be filled first. ReadColumnMdl appends
 * per-floor entries to the ProMdlColumn arrays, links them to brace slots by coordinates, and
 * stores the appended count in MdlBraceNum. LoadColumnProperties depends on that count and those
 * links, so it must run after ReadColumnMdl.
 */
using System;
using System.Data.SQLite;
using System.Collections.Generic;

namespace TORLAREL
{
    public partial class ReadYJK
    {
        #region 读剪力墙数据

        /// <summary>
        /// 注意读的楼层为序号+1的结果
        /// </summary>
        void LoadWallData()
        {
            // Every outer array has one slot per floor. Inner arrays are created only where
            // WholeWallID[i] is non-null, so a floor with no walls keeps null slots in all of
            // them.
            YJKWholeWall.MdlMaterialType = new int[YJKMdlFloor.FloorNum][];
            YJKWholeWall.MdlMdlRcc = new int[YJKMdlFloor.FloorNum][];
            YJKWholeWall.MdlSeismisGrade = new int[YJKMdlFloor.FloorNum][];
            YJKWholeWall.MdlProtectiveThick = new int[YJKMdlFloor.FloorNum][];
            YJKWholeWall.MdlBoundaryEleRebarGrade = new int[YJKMdlFloor.FloorNum][];
            YJKWholeWall.MdlBoundaryEleRebarStrength = new int[YJKMdlFloor.FloorNum][];
            YJKWholeWall.MdlHoriRebarGrade = new int[YJKMdlFloor.FloorNum][];
            YJKWholeWall.MdlHoriRebarStrength = new int[YJKMdlFloor.FloorNum][];
            YJKWholeWall.MdlVertRebarGrade = new int[YJKMdlFloor.FloorNum][];
            YJKWholeWall.MdlVertRebarStrength = new int[YJKMdlFloor.FloorNum][];
            YJKWholeWall.MdlVertRebarRatio = new double[YJKMdlFloor.FloorNum][];
            YJKWholeWall.MdlHoriRebarRatio = new double[YJKMdlFloor.FloorNum][];

            for (int i = 0; i < YJKMdlFloor.FloorNum; i++)
            {
                if (YJKWholeWall.WholeWallID[i] != null)
                {
                    // Each inner array has the same length as that floor's WholeWallID row, so
                    // index j means the same wall in every array.
                    YJKWholeWall.MdlMaterialType[i] = new int[YJKWholeWall.WholeWallID[i].Length];
                    YJKWholeWall.MdlMdlRcc[i] = new int[YJKWholeWall.WholeWallID[i].Length];
                    YJKWholeWall.MdlSeismisGrade[i] = new int[YJKWholeWall.WholeWallID[i].Length];
                    YJKWholeWall.MdlProtectiveThick[i] = new int[YJKWholeWall.WholeWallID[i].Length];
                    YJKWholeWall.MdlBoundaryEleRebarGrade[i] = new int[YJKWholeWall.WholeWallID[i].Length];
                    YJKWholeWall.MdlBoundaryEleRebarStrength[i] = new int[YJKWholeWall.WholeWallID[i].Length];
                    YJKWholeWall.MdlHoriRebarGrade[i] = new int[YJKWholeWall.WholeWallID[i].Length];
                    YJKWholeWall.MdlHoriRebarStrength[i] = new int[YJKWholeWall.WholeWallID[i].Length];
                    YJKWholeWall.MdlVertRebarGrade[i] = new int[YJKWholeWall.WholeWallID[i].Length];
                    YJKWholeWall.MdlVertRebarStrength[i] = new int[YJKWholeWall.WholeWallID[i].Length];
                    YJKWholeWall.MdlVertRebarRatio[i] = new double[YJKWholeWall.WholeWallID[i].Length];
                    YJKWholeWall.MdlHoriRebarRatio[i] = new double[YJKWholeWall.WholeWallID[i].Length];

                    // Seeds grades, strengths and seismic grade from the project-wide values in
                    // YJKProInfo, so a wall with no matching parameter row keeps the project
                    // default. Material type and protective thickness are not seeded and stay 0
                    // until a row sets them.
                    for (int j = 0; j < YJKWholeWall.WholeWallID[i].Length; j++)
                    {
                        YJKWholeWall.MdlMdlRcc[i][j] = 0;       // 默认结果是计算
                        YJKWholeWall.MdlBoundaryEleRebarGrade[i][j] = YJKProInfo.WallRebarType;
                        YJKWholeWall.MdlBoundaryEleRebarStrength[i][j] = YJKProInfo.WallRebarStrength;
                        YJKWholeWall.MdlHoriRebarGrade[i][j] = YJKProInfo.WallHoriRebarType;
                        YJKWholeWall.MdlHoriRebarStrength[i][j] = YJKProInfo.WallHoriRebarStrength;
                        YJKWholeWall.MdlVertRebarGrade[i][j] = YJKProInfo.WallVertRebarType;
                        YJKWholeWall.MdlVertRebarStrength[i][j] = YJKProInfo.WallVertRebarStrength;
                        YJKWholeWall.MdlSeismisGrade[i][j] = YJKProInfo.WallSeismisGrade;
                    }
                }
            }

            using SQLiteDataReader data = sqlHelper.RunPrefixedQuery(WallDataQuery);

            // Each row holds a wall ID in column 0, a parameter subtype in column 1 and its value
            // in column 2. Rows are applied in reader order, so a later row with the same ID and
            // subtype overwrites an earlier one.
            while (data.Read())
            {
                int wallID;
                int num;

                wallID = Convert.ToInt32(data[0].ToString());                 //剪力墙构件ID

                // Example: ID 2000123 gives 2000123 / 100000 = 20, whose last digit is 0, so num
                // becomes 2 and floor index 1 is used. ID 1200005 gives 12, last digit 2, so the
                // row is skipped.
                num = wallID / 100000;
                int temp = num % 10;
                if (temp == 0)
                {
                    num = num / 10;
                    // Only the upper bound is checked here. The floor number is 1-based, so it may
                    // equal the array length.
                    if (num <= YJKWholeWall.WholeWallID.Length)
                    {
                        // Linear scan of the floor's ID row. It doesn't stop at the first hit, so
                        // a repeated ID gets the same value at every matching position.
                        for (int j = 0; j < YJKWholeWall.WholeWallID[num - 1].Length; j++)
                        {
                            if (wallID == YJKWholeWall.WholeWallID[num - 1][j])
                            {
                                switch (Convert.ToInt32(data[1]))                  //参数子类型
                                {
                                    // Material code 6 is stored as 1, and every other code as 2.
                                    case 0:
                                        YJKWholeWall.MdlMaterialType[num - 1][j] = Convert.ToInt32(data[2]);
                                        if (YJKWholeWall.MdlMaterialType[num - 1][j] == 6)
                                        {
                                            YJKWholeWall.MdlMaterialType[num - 1][j] = 1;
                                        }
                                        else
                                        {
                                            YJKWholeWall.MdlMaterialType[num - 1][j] = 2;
                                        }
                                        break;
                                    case 1:
                                        YJKWholeWall.MdlMdlRcc[num - 1][j] = Convert.ToInt32(data[2]);
                                        break;
                                    case 3:
                                        // The stored value is offset by 70101. For example, 70103
                                        // becomes 2.
                                        YJKWholeWall.MdlSeismisGrade[num - 1][j] = Convert.ToInt32(data[2]) - 70101;
                                        break;
                                    case 4:
                                        // Taken as given, with no conversion.
                                        YJKWholeWall.MdlProtectiveThick[num - 1][j] = Convert.ToInt32(data[2]);
                                        break;
                                    case 5:
                                        // Strength codes 5 to 7 go through
                                        // SectionConverter.GetRebarStrength, and the model stores
                                        // its result. Subtype 2 and any unknown subtype are
                                        // ignored.
                                        YJKWholeWall.MdlBoundaryEleRebarStrength[num - 1][j] = Materials.SectionConverter.GetRebarStrength(Convert.ToInt32(data[2]));
                                        break;
                                    case 6:
                                        YJKWholeWall.MdlHoriRebarStrength[num - 1][j] = Materials.SectionConverter.GetRebarStrength(Convert.ToInt32(data[2]));
                                        break;
                                    case 7:
                                        YJKWholeWall.MdlVertRebarStrength[num - 1][j] = Materials.SectionConverter.GetRebarStrength(Convert.ToInt32(data[2]));
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region 读剪力墙计算结果

        /// <summary>
        /// Fills the wall design-result arrays (end reinforcement, distributed reinforcement and
        /// the two ratio values) from the result query. It reads only, with no parameter defaults,
        /// and relies on WholeWallID being laid out by floor as in LoadWallData.
        /// </summary>
        void LoadWallResults()
        {
            using SQLiteDataReader data = sqlHelper.RunPrefixedQuery(WallResultQuery);

            // Here the outer arrays are sized by WholeWallID.Length rather than FloorNum. They are
            // left unassigned when there are no floors at all.
            if (YJKWholeWall.WholeWallID.Length != 0)
            {
                YJKWholeWall.MdlStartAs = new int[YJKWholeWall.WholeWallID.Length][];
                YJKWholeWall.MdlEndAs = new int[YJKWholeWall.WholeWallID.Length][];
                YJKWholeWall.MdlAsvHori = new int[YJKWholeWall.WholeWallID.Length][];
                YJKWholeWall.MdlAsvVert = new int[YJKWholeWall.WholeWallID.Length][];
                YJKWholeWall.MdlUc = new double[YJKWholeWall.WholeWallID.Length][];
                YJKWholeWall.MdlUcmax = new double[YJKWholeWall.WholeWallID.Length][];
            }


            for (int i = 0; i < YJKWholeWall.WholeWallID.Length; i++)
            {
                // Unlike LoadWallData, empty floors are skipped as well as null ones, so their
                // inner result arrays stay null.
                if (YJKWholeWall.WholeWallID[i] != null && YJKWholeWall.WholeWallID[i].Length > 0)
                {
                    YJKWholeWall.MdlStartAs[i] = new int[YJKWholeWall.WholeWallID[i].Length];
                    YJKWholeWall.MdlEndAs[i] = new int[YJKWholeWall.WholeWallID[i].Length];
                    YJKWholeWall.MdlAsvHori[i] = new int[YJKWholeWall.WholeWallID[i].Length];
                    YJKWholeWall.MdlAsvVert[i] = new int[YJKWholeWall.WholeWallID[i].Length];
                    YJKWholeWall.MdlUc[i] = new double[YJKWholeWall.WholeWallID[i].Length];
                    YJKWholeWall.MdlUcmax[i] = new double[YJKWholeWall.WholeWallID[i].Length];
                }
            }

            // Column 1 holds the location text that carries the reinforcement numbers, and column
            // 3 holds the text that carries the two ratio values.
            while (data.Read())
            {
                string loc;
                string rebarstr;
                int wallID;
                int num;
                string[] locstr;
                string[] rebarstring;

                wallID = Convert.ToInt32(data[0].ToString());                 //剪力墙构件ID
                loc = data[1].ToString();
                rebarstr = data[3].ToString();

                // Splitting on all six delimiters with RemoveEmptyEntries turns the location text
                // into a flat list of number tokens, so fixed token positions can be read below.
                string[] delims = { "#", ",", "(", ")", ":", ";" };
                locstr = loc.Split(delims, StringSplitOptions.RemoveEmptyEntries);

                // The ratio text is split without ';', so a ';' inside it stays part of a token.
                delims = new string[] { "#", ",", "(", ")", ":" };
                rebarstring = rebarstr.Split(delims, StringSplitOptions.RemoveEmptyEntries);

                // As in LoadWallData, a nonzero digit after the floor skips the row.
                num = wallID / 100000;
                int temp = num % 10;
                if (temp == 0)
                {
                    num = num / 10;
                }
                // temp is tested again because num is divided only when the digit is 0. This keeps
                // a nonzero-digit ID from ever reaching the floor lookup.
                if (temp == 0 && num <= YJKWholeWall.WholeWallID.Length)
                {
                    for (int j = 0; j < YJKWholeWall.WholeWallID[num - 1].Length; j++)
                    {
                        if (wallID == YJKWholeWall.WholeWallID[num - 1][j])
                        {
                            // Tokens 1, 3, 4 and 5 form one set of values, and tokens 8, 10, 11
                            // and 12 form a second set. Each result is the larger of the pair
                            // after truncating to int. For example, "12.7" and "15.2" give max(12,
                            // 15) = 15. If the second set is missing (too few tokens) or fails to
                            // parse, the catch uses the first set alone.
                            try
                            {
                                YJKWholeWall.MdlStartAs[num - 1][j] = Math.Max((int)Convert.ToDouble(locstr[1]), (int)Convert.ToDouble(locstr[8]));
                                YJKWholeWall.MdlEndAs[num - 1][j] = Math.Max((int)Convert.ToDouble(locstr[3]), (int)Convert.ToDouble(locstr[10]));
                                YJKWholeWall.MdlAsvVert[num - 1][j] = Math.Max((int)Convert.ToDouble(locstr[4]), (int)Convert.ToDouble(locstr[11]));
                                YJKWholeWall.MdlAsvHori[num - 1][j] = Math.Max((int)Convert.ToDouble(locstr[5]), (int)Convert.ToDouble(locstr[12]));
                            }
                            catch
                            {
                                YJKWholeWall.MdlStartAs[num - 1][j] = (int)Convert.ToDouble(locstr[1]);
                                YJKWholeWall.MdlEndAs[num - 1][j] = (int)Convert.ToDouble(locstr[3]);
                                YJKWholeWall.MdlAsvVert[num - 1][j] = (int)Convert.ToDouble(locstr[4]);
                                YJKWholeWall.MdlAsvHori[num - 1][j] = (int)Convert.ToDouble(locstr[5]);
                            }
                            YJKWholeWall.MdlUc[num - 1][j] = Convert.ToDouble(rebarstring[0]);
                            YJKWholeWall.MdlUcmax[num - 1][j] = Convert.ToDouble(rebarstring[1]);
                        }
                    }
                }
            }
        }

        #endregion

        #region 读柱数据

        void ReadColumnMdl()
        {
            // Reallocated on every call, so the counts always describe the latest run. A floor
            // that appends nothing keeps 0.
            YJKColumn.MdlBraceNum = new int[YJKMdlFloor.FloorNum];

            // Runs three passes per floor. The first takes the member count from one query. The
            // second walks the member rows and records which ones will not get slots. The third
            // walks the rows again and fills the newly appended slots. The reader is closed and
            // reassigned before each new query.
            for (int i = 0; i < YJKMdlFloor.FloorNum; i++)
            {
                string locstr;
                // The query text is a looked-up string with the 1-based floor number appended. The
                // same floor number is used as node-array index i + 1 below.
                locstr = TextResources.StringTable.DecodeLookup(10206) + (i + 1).ToString();
                SQLiteDataReader data = sqlHelper.RunQuery(locstr);
                int num;
                // The floor is skipped when the count query returns no row or when its first value
                // equals a second looked-up text.
                if (data.Read() && data[0].ToString() != TextResources.StringTable.DecodeLookup(262))
                {
                    num = Convert.ToInt32(data[0].ToString());                 //柱数量
                    if (num != 0)
                    {
                        // Collects the zero-based row positions (k) of rows that will be left out
                        // of the appended slots.
                        List<int> delNoCoordinateInex = new List<int>();
                        locstr = TextResources.StringTable.DecodeLookup(10306) + (i + 1).ToString();
                        data.Close();
                        data = sqlHelper.RunQuery(locstr);
                        int k = 0;
                        // Column 5 holds the start node and column 6 the end node of each member
                        // row.
                        while (data.Read())
                        {
                            int startnode = Convert.ToInt32(data[5]);
                            int endnode = Convert.ToInt32(data[6]);
                            Point pt1 = null;
                            Point pt2 = null;

                            // temp1 and temp2 count coordinate hits for the start and end node.
                            // Zero means the node has not been found yet, which triggers the next
                            // fallback level.
                            int temp1 = 0;
                            int temp2 = 0;

                            #region 获根构件坐标

                            //找坐标
                            for (int j = 0; j < YJKNode.ProMdlNodeID[i + 1].Length; j++)
                            {
                                // Node arrays at index i + 1 are searched first, then index i,
                                // then every other index in order. Within the first two levels the
                                // scan does not stop, so the last matching node wins.
                                if (startnode == YJKNode.ProMdlNodeID[i + 1][j])
                                {
                                    pt1 = new Point(YJKNode.ProMdlNodeLoc[i + 1][j]);
                                    temp1++;
                                }
                            }
                            if (temp1 == 0)
                            {
                                for (int j = 0; j < YJKNode.ProMdlNodeID[i].Length; j++)
                                {
                                    if (startnode == YJKNode.ProMdlNodeID[i][j])
                                    {
                                        pt1 = new Point(YJKNode.ProMdlNodeLoc[i][j]);
                                        temp1++;
                                    }
                                }
                                // Stops at the first other floor that has a match, so lower
                                // indices take priority.
                                if (temp1 == 0)
                                {
                                    // The fallback searches every other floor's nodes.
                                    for (int m = 0; m < YJKNode.ProMdlNodeID.Length; m++)
                                    {
                                        if (m != i && m != i + 1 && YJKNode.ProMdlNodeID[m] != null)
                                        {
                                            for (int j = 0; j < YJKNode.ProMdlNodeID[m].Length; j++)
                                            {
                                                if (startnode == YJKNode.ProMdlNodeID[m][j])
                                                {
                                                    pt1 = new Point(YJKNode.ProMdlNodeLoc[m][j]);
                                                    temp1++;
                                                }
                                            }
                                            if (temp1 != 0)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                }
                            }

                            for (int j = 0; j < YJKNode.ProMdlNodeID[i + 1].Length; j++)
                            {
                                if (endnode == YJKNode.ProMdlNodeID[i + 1][j])
                                {
                                    pt2 = new Point(YJKNode.ProMdlNodeLoc[i + 1][j]);
                                    temp2++;
                                }
                            }
                            if (temp2 == 0)
                            {
                                for (int j = 0; j < YJKNode.ProMdlNodeID[i].Length; j++)
                                {
                                    if (endnode == YJKNode.ProMdlNodeID[i][j])
                                    {
                                        pt2 = new Point(YJKNode.ProMdlNodeLoc[i][j]);
                                        temp2++;
                                    }
                                }
                                if (temp2 == 0)
                                {
                                    for (int m = 0; m < YJKNode.ProMdlNodeID.Length; m++)
                                    {
                                        if (m != i && m != i + 1 && YJKNode.ProMdlNodeID[m] != null)
                                        {
                                            for (int j = 0; j < YJKNode.ProMdlNodeID[m].Length; j++)
                                            {
                                                if (endnode == YJKNode.ProMdlNodeID[m][j])
                                                {
                                                    pt2 = new Point(YJKNode.ProMdlNodeLoc[m][j]);
                                                    temp2++;
                                                }
                                            }
                                            if (temp2 != 0)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            #endregion

                            #region 判断是否是支撑
                            // Rows whose start or end node cannot be located anywhere are never
                            // recorded, so they keep their slot count.
                            if (pt1 != null && pt2 != null)
                            {
                                //判断该梁是否和支撑重合
                                //和支撑在一个位置的梁是程序生成的支撑
                                if (YJKBrace.MdlBraceID[i] != null)
                                {
                                    int braceTemp = 0;
                                    for (int j = 0; j < YJKBrace.MdlBraceID[i].Length; j++)
                                    {
                                        Point startLoc = YJKBrace.MdlStartLoc[i][j];
                                        Point endLoc = YJKBrace.MdlEndLoc[i][j];

                                        // A brace matches in either direction when both ends lie
                                        // within a tolerance argument of 150 of the brace's two
                                        // ends.
                                        if ((pt1.IsSame(startLoc, 150) && pt2.IsSame(endLoc, 150)) || (pt1.IsSame(endLoc, 150) && pt2.IsSame(startLoc, 150)))
                                        {
                                            braceTemp++;
                                            break;
                                        }
                                    }

                                    if (braceTemp == 0)
                                    {
                                        //不是程序生成的支撑,算作柱数量
                                        delNoCoordinateInex.Add(k);
                                    }
                                }
                                else
                                {
                                    // A floor with no brace array records every row that has both
                                    // coordinates.
                                    delNoCoordinateInex.Add(k);
                                }

                            }

                            // k advances for every row, recorded or not, so it stays equal to the
                            // row position that the third pass tracks in row.
                            k++;
                            #endregion
                        }

                        // Example: a count of 10 with 4 recorded rows leaves 6 slots to append.
                        // This relies on the member query returning the same rows, in the same
                        // order, as the count.
                        num = num - delNoCoordinateInex.Count;

                        //初始化模型 柱数量
                        if (YJKColumn.ProMdlColumnID[i] == null)
                        {
                            // The first floor to append allocates the arrays. A later call grows
                            // them with Array.Resize, which keeps the earlier entries, so the new
                            // block always starts at the old length.
                            YJKColumn.ProMdlColumnID[i] = new long[num];
                            YJKColumn.ProMdlColumnIndex[i] = new int[num];
                            YJKColumn.ProMdlColumnNodeID[i] = new int[num];
                        }
                        else
                        {
                            Array.Resize<long>(ref YJKColumn.ProMdlColumnID[i], YJKColumn.ProMdlColumnID[i].Length + num);
                            Array.Resize<int>(ref YJKColumn.ProMdlColumnIndex[i], YJKColumn.ProMdlColumnIndex[i].Length + num);
                            Array.Resize<int>(ref YJKColumn.ProMdlColumnNodeID[i], YJKColumn.ProMdlColumnNodeID[i].Length + num);
                        }

                        // When MdlColumnID[i] is null, the appended slots stay zero-filled,
                        // MdlBraceNum[i] stays 0 and ColumnNum is not increased.
                        if ((YJKColumn.MdlColumnID[i] != null) && (YJKColumn.ProMdlColumnID[i] != null))
                        {
                            // start is the first appended slot. MdlBraceNum keeps the block
                            // length, and LoadColumnProperties uses the pair to find this block
                            // again.
                            int start = YJKColumn.ProMdlColumnID[i].Length - num;           //独立柱子属个数
                            YJKColumn.MdlBraceNum[i] = num;

                            int numofbrace = 0;
                            if (YJKBrace.MdlBraceID[i] != null)
                            {
                                numofbrace = YJKBrace.MdlBraceID[i].Length;
                            }

                            //从起始位置调整模型柱数量 
                            int size = YJKColumn.MdlColumnID[i].Length - numofbrace;
                            // When the floor has more braces than column entries, nothing is
                            // filled. The arrays have still grown and MdlBraceNum is still set.
                            if (size >= 0)
                            {
                                locstr = TextResources.StringTable.DecodeLookup(10306) + (i + 1).ToString();
                                data.Close();
                                data = sqlHelper.RunQuery(locstr);
                                // temp is the write slot and row the row index to compare
                                // against delNoCoordinateInex.
                                int temp = 0;   //用于对应data中的k
                                int row = 0;

                                // Stops once num slots are filled, even if rows remain.
                                while (data.Read() && temp < num)
                                {
                                    // The ID is truncated to int by Convert.ToInt32 before it is
                                    // stored in the long array.
                                    YJKColumn.ProMdlColumnID[i][start + temp] = Convert.ToInt32(data[0]);                 //支撑构件ID
                                    // -1 until a brace slot is linked below.
                                    YJKColumn.ProMdlColumnIndex[i][start + temp] = -1;

                                    int startnode = Convert.ToInt32(data[5]);
                                    int endnode = Convert.ToInt32(data[6]);

                                    int temp1 = 0;

                                    // A recorded row is skipped without resolving coordinates.
                                    // Its ID has already been written at start + temp, and the
                                    // next row overwrites that slot.
                                    for (int n = 0; n < delNoCoordinateInex.Count; n++)
                                    {
                                        if (delNoCoordinateInex[n] == row)
                                        {
                                            temp1++;
                                            break;
                                        }
                                    }
                                    row++;

                                    // Rows not recorded in delNoCoordinateInex fill the next slot.
                                    // Their end coordinates are resolved with the same three-level
                                    // search as the first pass.
                                    if (temp1 == 0)
                                    {
                                        #region 获根构件坐标
                                        Point pt1 = null;
                                        Point pt2 = null;

                                        int temp3 = 0;
                                        int temp4 = 0;
                                        //找坐标
                                        for (int z = 0; z < YJKNode.ProMdlNodeID[i + 1].Length; z++)
                                        {
                                            if (startnode == YJKNode.ProMdlNodeID[i + 1][z])
                                            {
                                                pt1 = new Point(YJKNode.ProMdlNodeLoc[i + 1][z]);
                                                temp3++;
                                            }
                                        }
                                        if (temp3 == 0)
                                        {
                                            for (int z = 0; z < YJKNode.ProMdlNodeID[i].Length; z++)
                                            {
                                                if (startnode == YJKNode.ProMdlNodeID[i][z])
                                                {
                                                    pt1 = new Point(YJKNode.ProMdlNodeLoc[i][z]);
                                                    temp3++;
                                                }
                                            }
                                            if (temp3 == 0)
                                            {
                                                for (int m = 0; m < YJKNode.ProMdlNodeID.Length; m++)
                                                {
                                                    if (m != i && m != i + 1 && YJKNode.ProMdlNodeID[m] != null)
                                                    {
                                                        for (int j = 0; j < YJKNode.ProMdlNodeID[m].Length; j++)
                                                        {
                                                            if (startnode == YJKNode.ProMdlNodeID[m][j])
                                                            {
                                                                pt1 = new Point(YJKNode.ProMdlNodeLoc[m][j]);
                                                                temp3++;
                                                            }
                                                        }
                                                        if (temp3 != 0)
                                                        {
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        for (int z = 0; z < YJKNode.ProMdlNodeID[i + 1].Length; z++)
                                        {
                                            if (endnode == YJKNode.ProMdlNodeID[i + 1][z])
                                            {
                                                pt2 = new Point(YJKNode.ProMdlNodeLoc[i + 1][z]);
                                                temp4++;
                                            }
                                        }
                                        if (temp4 == 0)
                                        {
                                            for (int z = 0; z < YJKNode.ProMdlNodeID[i].Length; z++)
                                            {
                                                if (endnode == YJKNode.ProMdlNodeID[i][z])
                                                {
                                                    pt2 = new Point(YJKNode.ProMdlNodeLoc[i][z]);
                                                    temp4++;
                                                }
                                            }
                                            if (temp4 == 0)
                                            {
                                                for (int m = 0; m < YJKNode.ProMdlNodeID.Length; m++)
                                                {
                                                    if (m != i && m != i + 1 && YJKNode.ProMdlNodeID[m] != null)
                                                    {
                                                        for (int j = 0; j < YJKNode.ProMdlNodeID[m].Length; j++)
                                                        {
                                                            if (endnode == YJKNode.ProMdlNodeID[m][j])
                                                            {
                                                                pt2 = new Point(YJKNode.ProMdlNodeLoc[m][j]);
                                                                temp4++;
                                                            }
                                                        }
                                                        if (temp4 != 0)
                                                        {
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        #endregion

                                        //匹配程序生成的柱子
                                        if (temp3 != 0 && temp4 != 0)
                                        {
                                            // Tries tolerance arguments 100, 200 and so on up to
                                            // 1000 in turn. It stops at the smallest one that
                                            // produces a match, and within it at the first brace
                                            // index, so a close brace wins over a looser one.
                                            for (int m = 1; m <= 10; m++)
                                            {
                                                int braceTemp = 0;

                                                //找跟柱子重合的柱子
                                                if (YJKBrace.MdlBraceID != null && YJKBrace.MdlBraceID[i] != null)
                                                {
                                                    for (int j = 0; j < YJKBrace.MdlStartLoc[i].Length; j++)
                                                    {
                                                        // Matches in either orientation: start to start with
                                                        // end to end, or the two ends swapped.
                                                        if ((pt1.IsMerge(YJKBrace.MdlStartLoc[i][j], 100 * m, 200) && (pt2.IsMerge(YJKBrace.MdlEndLoc[i][j], 100 * m, 200)))
                                                            || (pt2.IsMerge(YJKBrace.MdlStartLoc[i][j], 100 * m, 200) && (pt1.IsMerge(YJKBrace.MdlEndLoc[i][j], 100 * m, 200))))
                                                        {
                                                            // Links the appended slot to column slot j + size.
                                                            // Yield strengths are copied from the brace, and the
                                                            // slot is flagged as a brace. A slot with no match
                                                            // keeps index -1.
                                                            YJKColumn.ProMdlColumnIndex[i][start + temp] = (j + size);
                                                            YJKColumn.MdlFy[i][j + size] = YJKBrace.MdlFy[i][j];
                                                            YJKColumn.MdlFyv[i][j + size] = YJKBrace.MdlFyv[i][j];
                                                            YJKColumn.MdlIsBrace[i][j + size] = 1;
                                                            braceTemp++;
                                                            break;
                                                        }
                                                    }
                                                    if (braceTemp != 0)
                                                    {
                                                        break;
                                                    }
                                                }
                                            }
                                        }

                                        // Stores the end with the larger z as the slot's node.
                                        // When both ends are at the same height, the end node is
                                        // kept.
                                        if (pt1 != null && pt2 != null)
                                        {
                                            if (pt1.z > pt2.z)
                                            {
                                                YJKColumn.ProMdlColumnNodeID[i][start + temp] = startnode;
                                            }
                                            else
                                            {
                                                YJKColumn.ProMdlColumnNodeID[i][start + temp] = endnode;
                                            }
                                        }


                                        temp++;

                                    }

                                }
                                // Counts the whole appended block, whether or not every slot found
                                // a row or a brace match.
                                YJKColumn.ColumnNum += num;
                            }
                        }
                    }
                }
                // Closes whichever reader this floor used last. For a skipped floor that is the
                // count query's reader.
                data.Close();
            }
        }

        #endregion

        /// <summary>
        /// 修正构件两端顺序
        /// </summary>
        public void ModifyColumnJoint()
        {
            // Ensures each column's top end is the higher one. When the top's z is below the
            // bottom's, locations and node IDs are swapped together so each node stays paired with
            // its point. Equal heights are left unchanged.
            if (YJKColumn.MdlColumnID == null)
            {
                return;
            }

            // The top and bottom arrays are indexed with the bounds of MdlColumnID, so they must
            // be parallel to it for each floor.
            for (int i = 0; i < YJKColumn.MdlColumnID.Length; i++)
            {
                if (YJKColumn.MdlColumnID[i] != null)
                {
                    for (int j = 0; j < YJKColumn.MdlColumnID[i].Length; j++)
                    {
                        if (YJKColumn.MdlTopLoc[i][j].z < YJKColumn.MdlBottomLoc[i][j].z)
                        {
                            Point temploc = new Point(YJKColumn.MdlTopLoc[i][j]);
                            long tempnode = YJKColumn.MdlTopNodeID[i][j];
                            YJKColumn.MdlTopLoc[i][j] = new Point(YJKColumn.MdlBottomLoc[i][j]);
                            YJKColumn.MdlBottomLoc[i][j] = new Point(temploc);

                            YJKColumn.MdlTopNodeID[i][j] = YJKColumn.MdlBottomNodeID[i][j];
                            YJKColumn.MdlBottomNodeID[i][j] = tempnode;
                        }
                    }
                }
            }
        }

        #region 读支撑数据

        void LoadColumnProperties()
        {
            // Each row holds a member ID, a parameter subtype and a value in columns 0 to 2. The
            // floor is decoded from the ID as in the wall loaders.
            string locstr = TextResources.StringTable.DecodeLookup(10392);
            using SQLiteDataReader data = sqlHelper.RunQuery(locstr);

            while (data.Read())
            {
                int wallID;
                int num;

                wallID = Convert.ToInt32(data[0].ToString());                 //支撑ID

                num = wallID / 100000;
                int temp = num % 10;
                if (temp == 0)
                {
                    num = num / 10;
                    // As in the wall code, only the upper bound of the 1-based floor number is
                    // checked.
                    if (num <= YJKColumn.ProMdlColumnID.Length)
                    {
                        // MdlBraceNum, written by ReadColumnMdl, gives the number of entries
                        // appended for this floor. size is where that block starts, so only the
                        // appended entries are searched.
                        int columnnum = YJKColumn.MdlBraceNum[num - 1];        //初始柱数量
                        int size = YJKColumn.ProMdlColumnID[num - 1].Length - columnnum;
                        for (int j = 0; j < columnnum; j++)
                        {
                            int index = size + j;
                            // A matching entry leads, through ProMdlColumnIndex, to the column
                            // slot that ReadColumnMdl linked it to.
                            if (wallID == YJKColumn.ProMdlColumnID[num - 1][index])
                            {
                                int yjkaIndex = YJKColumn.ProMdlColumnIndex[num - 1][index];
                                // An index of -1 marks an entry with no linked slot.
                                if (yjkaIndex != -1)
                                {
                                    int type;
                                    type = Convert.ToInt32(data[1]);                  //参数子类型

                                    // Every row for a linked entry rewrites this value from the
                                    // floor alone. It is -1 on YJKProInfo.FixedFloor, 0 on the
                                    // floor above it, and 1 everywhere else.
                                    if (num == YJKProInfo.FixedFloor)
                                    {
                                        YJKColumn.MdlColumnLocInfo[num - 1][yjkaIndex] = -1;            //下层组合柱（钢-混凝土)
                                    }
                                    else if (num == YJKProInfo.FixedFloor + 1)
                                    {
                                        YJKColumn.MdlColumnLocInfo[num - 1][yjkaIndex] = 0;             //上层组合柱（钢-混凝土)
                                    }
                                    else
                                    {
                                        YJKColumn.MdlColumnLocInfo[num - 1][yjkaIndex] = 1;             //普通柱
                                    }

                                    // Set on every row, whatever the subtype.
                                    YJKColumn.MdlIsBrace[num - 1][yjkaIndex] = 1;                 //定义为支撑

                                    switch (type)
                                    {
                                        case 0:
                                            // As for walls, material code 6 becomes 1 and any
                                            // other code becomes 2.
                                            YJKColumn.MdlMaterialType[num - 1][yjkaIndex] = Convert.ToInt32(data[2]);
                                            if (YJKColumn.MdlMaterialType[num - 1][yjkaIndex] == 6)
                                            {
                                                YJKColumn.MdlMaterialType[num - 1][yjkaIndex] = 1;
                                            }
                                            else
                                            {
                                                YJKColumn.MdlMaterialType[num - 1][yjkaIndex] = 2;
                                            }
                                            break;
                                        case 1:
                                            YJKColumn.MdlMdlRcc[num - 1][yjkaIndex] = Convert.ToInt32(data[2]);
                                            break;
                                        case 3:
                                            // Same 70101 offset as the wall seismic grade.
                                            YJKColumn.MdlSeismisGrade[num - 1][yjkaIndex] = Convert.ToInt32(data[2]) - 70101;
                                            break;
                                        case 5:
                                            // Subtypes 5 and 6 feed the same two slots that
                                            // ReadColumnMdl copied from the brace, so a row here
                                            // replaces those copied values.
                                            YJKColumn.MdlFy[num - 1][yjkaIndex] = Materials.SectionConverter.GetRebarStrength(Convert.ToInt32(data[2]));
                                            break;
                                        case 6:
                                            YJKColumn.MdlFyv[num - 1][yjkaIndex] = Materials.SectionConverter.GetRebarStrength(Convert.ToInt32(data[2]));
                                            break;
                                        case 8:
                                            // The raw value is stored for each end, with no
                                            // conversion.
                                            YJKColumn.MdlIsStartHinge[num - 1][yjkaIndex] = Convert.ToInt32(data[2]);
                                            break;
                                        case 9:
                                            YJKColumn.MdlIsEndHinge[num - 1][yjkaIndex] = Convert.ToInt32(data[2]);
                                            break;
                                        case 11:
                                            // Subtypes 11 and 12 add to the current value, while
                                            // 14 and 16 overwrite it, so row order matters.
                                            // Starting from 0, a row of 11 followed by a row of 12
                                            // leaves 3. A row of 16 followed by a row of 11 leaves
                                            // 6.
                                            YJKColumn.MdlZuStrType[num - 1][yjkaIndex]++;
                                            break;
                                        case 12:
                                            YJKColumn.MdlZuStrType[num - 1][yjkaIndex] = YJKColumn.MdlZuStrType[num - 1][yjkaIndex] + 2;
                                            break;
                                        case 14:
                                            YJKColumn.MdlZuStrType[num - 1][yjkaIndex] = 3;
                                            break;
                                        case 16:
                                            YJKColumn.MdlZuStrType[num - 1][yjkaIndex] = 5;
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }
                                
                        }
                    }
                }
            }
        }




        #endregion

    }
}
