/*
 * Fills the per-floor column arrays of YJKColumn and the whole-wall arrays of YJKWholeWall from
 * SQLite queries run through sqlHelper and from one text file per floor. Column rows carry an ID
 * whose quotient by 100000 encodes the floor, and each matched ID is turned into a slot through
 * ProMdlColumnIndex, so every result lands at [floor - 1][index]. ReadColumnMaterials has to run
 * before ReadColumnDesignResults, because the design pass only fills columns whose MdlMaterialType
 * is 1. ReadSeismicGradeFiles can then replace the per-column seismic grade and raise MdlAsv0.
 * LoadWholeWalls links each wall record to node locations and wall elements, and ends with
 * YJKWholeWall.GetSIMIndex.
 */
using System;
using System.Data.SQLite;
using System.Windows.Forms;
using System.IO;
using System.Text;
namespace TORLAREL
{
    public partial class ReadYJK
    {
        /// <summary>
        /// Seeds every column's seismic grade with the project frame grade, then reads key/value
        /// rows per column and stores each recognised key in the matching per-floor array,
        /// overwriting the seeded grade where a key 3 row exists.
        /// </summary>
        private void ReadColumnMaterials()
        {
            // Floors whose grade array is null are skipped, so only allocated floors get the
            // default grade.
            for (int floor = 0; floor < YJKMdlFloor.FloorNum; floor++)
            {
                if (YJKColumn.MdlSeismisGrade[floor] != null)
                {
                    for (int k = 0; k < YJKColumn.MdlSeismisGrade[floor].Length; k++)
                        YJKColumn.MdlSeismisGrade[floor][k] = YJKProInfo.FrameSeismisGrade;
                }

            }
            using SQLiteDataReader reader = sqlHelper.RunPrefixedQuery(ColumnMaterialQuery);
            // Each row holds a column ID in field 0, a property key in field 1 and the key's value
            // in field 2, and one column can appear in many rows.
            while (reader.Read())
            {
                int columnId = Convert.ToInt32(reader[0].ToString());
                // Integer division drops the low five digits, e.g. 1000345 / 100000 = 10, and the
                // check below then gives floor 1; a row giving 12 fails the check and is ignored.
                int floorNo = columnId / 100000;

                if (floorNo % 10 == 0)
                {
                    floorNo = floorNo / 10;
                    // Floor numbers beyond the ID table, or floors without an ID array, have no
                    // columns to match and are skipped.
                    if (floorNo > YJKColumn.ProMdlColumnID.Length)
                        continue;
                    if (YJKColumn.ProMdlColumnID[floorNo - 1] == null)
                        continue;
                    // The scan does not stop at the first hit, so every entry with an equal ID
                    // gets the row's value.
                    for (int k = 0; k < YJKColumn.ProMdlColumnID[floorNo - 1].Length; k++)
                    {
                        if (columnId == YJKColumn.ProMdlColumnID[floorNo - 1][k])
                        {
                            // An entry whose slot index is -1 has no model column and is passed
                            // over.
                            int index = YJKColumn.ProMdlColumnIndex[floorNo - 1][k];
                            if (index == -1)
                                continue;
                            int key = Convert.ToInt32(reader[1]);
                            // The location flag is written for every matched row whatever its key:
                            // -1 on the fixed floor, 0 on the floor above it, and 1 on every other
                            // floor, e.g. FixedFloor 2 gives floor 3 the value 0.
                            if (floorNo == YJKProInfo.FixedFloor)
                                YJKColumn.MdlColumnLocInfo[floorNo - 1][index] = -1;
                            else if (floorNo == YJKProInfo.FixedFloor + 1)
                                YJKColumn.MdlColumnLocInfo[floorNo - 1][index] = 0;
                            else
                                YJKColumn.MdlColumnLocInfo[floorNo - 1][index] = 1;
                            // Keys 2, 4, 7, 10, 13, 15 and 17 are accepted but store nothing, and
                            // any other key goes to the default branch.
                            switch (key)
                            {
                                case 0:
                                    // The raw value is folded into two codes: 6 becomes 1 and
                                    // every other value becomes 2, and only code 1 is processed by
                                    // ReadColumnDesignResults.
                                    YJKColumn.MdlMaterialType[floorNo - 1][index] = Convert.ToInt32(reader[2]);
                                    if (YJKColumn.MdlMaterialType[floorNo - 1][index] == 6)
                                        YJKColumn.MdlMaterialType[floorNo - 1][index] = 1;
                                    else
                                        YJKColumn.MdlMaterialType[floorNo - 1][index] = 2;
                                    break;
                                case 1:
                                    YJKColumn.MdlMdlRcc[floorNo - 1][index] = Convert.ToInt32(reader[2]);
                                    break;
                                case 2:
                                    break;
                                case 3:
                                    // The stored grade is the raw value minus 70101, e.g. 70103
                                    // gives 2.
                                    YJKColumn.MdlSeismisGrade[floorNo - 1][index] = Convert.ToInt32(reader[2]) - 70101;
                                    break;
                                case 4:
                                    break;
                                case 5:
                                    // Both rebar strengths are looked up from the stored code
                                    // through SectionConverter rather than kept raw.
                                    YJKColumn.MdlFy[floorNo - 1][index] = Materials.SectionConverter.GetRebarStrength(Convert.ToInt32(reader[2]));
                                    break;
                                case 6:
                                    YJKColumn.MdlFyv[floorNo - 1][index] = Materials.SectionConverter.GetRebarStrength(Convert.ToInt32(reader[2]));
                                    break;
                                case 7:
                                    break;
                                case 8:
                                    YJKColumn.MdlIsStartHinge[floorNo - 1][index] = Convert.ToInt32(reader[2]);
                                    break;
                                case 9:
                                    YJKColumn.MdlIsEndHinge[floorNo - 1][index] = Convert.ToInt32(reader[2]);
                                    break;
                                case 10:
                                    break;
                                case 11:
                                    // Keys 11 and 12 add to whatever MdlZuStrType already holds,
                                    // so a column with both rows ends at 3 when the value started
                                    // at 0, while keys 14 and 16 overwrite it with 3 or 5, and the
                                    // result depends on row order.
                                    YJKColumn.MdlZuStrType[floorNo - 1][index]++;
                                    break;
                                case 12:
                                    YJKColumn.MdlZuStrType[floorNo - 1][index] += 2;
                                    break;
                                case 13:
                                    break;
                                case 14:
                                    YJKColumn.MdlZuStrType[floorNo - 1][index] = 3;
                                    break;
                                case 15:
                                    break;
                                case 16:
                                    YJKColumn.MdlZuStrType[floorNo - 1][index] = 5;
                                    break;
                                case 17:
                                    break;
                                default:
                                    // Inside the scan loop, continue only moves on to the next
                                    // entry, so an unknown key leaves every array except the
                                    // location flag unchanged.
                                    continue;
                            }
                        }
                    }
                }
            }
        }//读取柱配筋截面信息
        /// <summary>
        /// Reads per-column reinforcement results and merges them into the area, ratio, joint and v
        /// arrays of concrete-coded columns, keeping the larger area or the smaller v where a value
        /// is already stored.
        /// </summary>
        private void ReadColumnDesignResults()
        {
            using SQLiteDataReader reader = sqlHelper.RunPrefixedQuery(ColumnDesignQuery);
            while (reader.Read())
            {
                // Unlike ReadColumnMaterials, an ID whose quotient is not a multiple of 10 is kept
                // with that quotient as the floor, e.g. 1200345 gives floor 12, while 1000345
                // still gives floor 1.
                int columnId = Convert.ToInt32(reader[0].ToString());
                int floorNo = columnId / 100000;
                if (floorNo % 10 == 0)
                    floorNo = floorNo / 10;
                if (floorNo > YJKColumn.ProMdlColumnID.Length)
                    continue;
                // When the decoded floor has no ID array, the row is tried against the floor
                // below, and floor 1 with no array is skipped.
                if (YJKColumn.ProMdlColumnID[floorNo - 1] == null)
                {
                    if (floorNo - 2 < 0)
                        continue;
                    if (YJKColumn.ProMdlColumnID[floorNo - 2] == null)
                        continue;
                    floorNo--;
                }
                for (int k = 0; k < YJKColumn.ProMdlColumnID[floorNo - 1].Length; k++)
                {
                    if (columnId == YJKColumn.ProMdlColumnID[floorNo - 1][k])
                    {
                        // Index -1 moves to the next entry, but a matched column that is not
                        // material code 1 ends the scan for this row.
                        int index = YJKColumn.ProMdlColumnIndex[floorNo - 1][k];
                        int field = 1;
                        if (index == -1)
                            continue;
                        if (YJKColumn.MdlMaterialType[floorNo - 1][index] != 1)
                            break;
                        // Result fields are read by fixed position: 1 design areas, 2 check areas,
                        // 5 and 6 the two extra case areas, 7 ratios, 8 the two Uc values, 9 joint
                        // data and 11 v, with fields 3, 4 and 10 skipped.
                        string[] designAs = reader[field].ToString().Split(new char[5] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);
                        field++;
                        string[] checkAs = reader[field].ToString().Split(new char[5] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);
                        field++;
                        // Two increments skip fields 3 and 4, so the next split reads field 5.
                        field++;
                        field++;
                        string[] caseAsA = reader[field].ToString().Split(new char[5] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);
                        field++;
                        string[] caseAsB = reader[field].ToString().Split(new char[5] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);
                        field++;
                        // The last four fields also split on semicolons, so their items may be
                        // separated by either commas or semicolons.
                        string[] ratios = reader[field].ToString().Split(new char[6] { '#', ',', '(', ')', ':', ';' }, StringSplitOptions.RemoveEmptyEntries);
                        field++;
                        string[] ucParts = reader[field].ToString().Split(new char[6] { '#', ',', '(', ')', ':', ';' }, StringSplitOptions.RemoveEmptyEntries);
                        field++;
                        string[] jointParts = reader[field].ToString().Split(new char[6] { '#', ',', '(', ')', ':', ';' }, StringSplitOptions.RemoveEmptyEntries);
                        field++;
                        field++;
                        string[] vParts = reader[field].ToString().Split(new char[6] { '#', ',', '(', ')', ':', ';' }, StringSplitOptions.RemoveEmptyEntries);
                        field++;
                        // When design case 1 is set and both extra case fields hold all five
                        // values, each area is the largest of the design, check and case values.
                        // Stirrup area Asv takes the larger of items 3 and 4, e.g. 120 and 150
                        // give 150.
                        if (YJKProInfo.ColumnDesignCase == 1 && caseAsA != null && caseAsA.Length > 4 && caseAsB != null && caseAsB.Length > 4)
                        {
                            int caseAsc = (int)Math.Max(Convert.ToDouble(caseAsA[0]), Convert.ToDouble(caseAsB[0]));
                            int caseAsx = (int)Math.Max(Convert.ToDouble(caseAsA[1]), Convert.ToDouble(caseAsB[1]));
                            int caseAsy = (int)Math.Max(Convert.ToDouble(caseAsA[2]), Convert.ToDouble(caseAsB[2]));
                            int caseAsv = (int)Math.Max(Math.Max(Convert.ToDouble(caseAsA[3]), Convert.ToDouble(caseAsB[3])), Math.Max(Convert.ToDouble(caseAsA[4]), Convert.ToDouble(caseAsB[4])));
                            // This branch overwrites the stored areas with the larger of the
                            // design and check values rather than merging with what was stored
                            // before, e.g. design 1200 and check 1100 give Asc 1200.
                            YJKColumn.MdlAsc[floorNo - 1][index] = (int)Math.Max(Convert.ToDouble(designAs[0]), Convert.ToDouble(checkAs[0]));
                            YJKColumn.MdlAsx[floorNo - 1][index] = (int)Math.Max(Convert.ToDouble(designAs[1]), Convert.ToDouble(checkAs[1]));
                            YJKColumn.MdlAsy[floorNo - 1][index] = (int)Math.Max(Convert.ToDouble(designAs[2]), Convert.ToDouble(checkAs[2]));
                            YJKColumn.MdlAsv[floorNo - 1][index] = (int)Math.Max(Math.Max(Convert.ToDouble(designAs[3]), Convert.ToDouble(checkAs[3])), Math.Max(Convert.ToDouble(designAs[4]), Convert.ToDouble(checkAs[4])));
                            YJKColumn.MdlAsc[floorNo - 1][index] = Math.Max(YJKColumn.MdlAsc[floorNo - 1][index], caseAsc);
                            YJKColumn.MdlAsx[floorNo - 1][index] = Math.Max(YJKColumn.MdlAsx[floorNo - 1][index], caseAsx);
                            YJKColumn.MdlAsy[floorNo - 1][index] = Math.Max(YJKColumn.MdlAsy[floorNo - 1][index], caseAsy);
                            YJKColumn.MdlAsv[floorNo - 1][index] = Math.Max(YJKColumn.MdlAsv[floorNo - 1][index], caseAsv);
                        }
                        else
                        {
                            // Without both case fields, each area is raised to the larger of its
                            // stored value and the design/check value, e.g. stored Asx 300, design
                            // 250 and check 350 give 350; a missing item or an unparsable number
                            // sets all four areas to 9999.
                            try
                            {
                                YJKColumn.MdlAsc[floorNo - 1][index] = Math.Max(YJKColumn.MdlAsc[floorNo - 1][index], (int)Math.Max(Convert.ToDouble(designAs[0]), Convert.ToDouble(checkAs[0])));
                                YJKColumn.MdlAsx[floorNo - 1][index] = Math.Max(YJKColumn.MdlAsx[floorNo - 1][index], (int)Math.Max(Convert.ToDouble(designAs[1]), Convert.ToDouble(checkAs[1])));
                                YJKColumn.MdlAsy[floorNo - 1][index] = Math.Max(YJKColumn.MdlAsy[floorNo - 1][index], (int)Math.Max(Convert.ToDouble(designAs[2]), Convert.ToDouble(checkAs[2])));
                                YJKColumn.MdlAsv[floorNo - 1][index] = Math.Max(YJKColumn.MdlAsv[floorNo - 1][index], (int)Math.Max(Math.Max(Convert.ToDouble(designAs[3]), Convert.ToDouble(checkAs[3])), Math.Max(Convert.ToDouble(designAs[4]), Convert.ToDouble(checkAs[4]))));
                            }
                            catch
                            {
                                YJKColumn.MdlAsc[floorNo - 1][index] = 9999;
                                YJKColumn.MdlAsx[floorNo - 1][index] = 9999;
                                YJKColumn.MdlAsy[floorNo - 1][index] = 9999;
                                YJKColumn.MdlAsv[floorNo - 1][index] = 9999;
                            }
                        }
                        // Each guard checks that the item it reads is present.
                        if (ucParts != null && ucParts.Length != 0 && ucParts[0] != "")
                            YJKColumn.MdlUc[floorNo - 1][index] = Convert.ToDouble(ucParts[0]);
                        // The second Uc item goes to UcMax only when the split yielded at least
                        // two items.
                        if (ucParts != null && ucParts.Length > 1 && ucParts[1] != "")
                            YJKColumn.MdlUcMax[floorNo - 1][index] = Convert.ToDouble(ucParts[1]);

                        if (ratios != null && ratios.Length != 0 && ratios[0] != "")
                            YJKColumn.MdlAsRatio[floorNo - 1][index] = Convert.ToDouble(ratios[0]);
                        // The ratio list's second item is skipped: item 1 is the area ratio and
                        // item 3 the stirrup ratio.
                        if (ratios != null && ratios.Length > 2 && ratios[2] != "")
                            YJKColumn.MdlAsvRatio[floorNo - 1][index] = Convert.ToDouble(ratios[2]);

                        // Joint ratio and joint area only ever grow, so rows for the same column
                        // keep the largest value; the area takes the larger of items 2 and 3, e.g.
                        // 80 and 95 give 95.
                        if (jointParts != null && jointParts.Length != 0 && jointParts[0] != "")
                            YJKColumn.MdlAsvjRatio[floorNo - 1][index] = Math.Max(YJKColumn.MdlAsvjRatio[floorNo - 1][index], Convert.ToDouble(jointParts[0]));
                        if (jointParts != null && jointParts.Length > 2 && jointParts[1] != "" && jointParts[2] != "")
                            YJKColumn.MdlAsvj[floorNo - 1][index] = Math.Max(YJKColumn.MdlAsvj[floorNo - 1][index], (int)Math.Max(Convert.ToDouble(jointParts[1]), Convert.ToDouble(jointParts[2])));
                        if (vParts != null && vParts.Length != 0 && vParts[0] != "")
                        {
                            // A stored v of 0.1 or less counts as unset and is replaced, while a
                            // set value keeps the smaller reading, e.g. stored 0.45 and new 0.60
                            // keep 0.45.
                            if (YJKColumn.Mdlv[floorNo - 1][index] > 0.1)
                                YJKColumn.Mdlv[floorNo - 1][index] = Math.Min(YJKColumn.Mdlv[floorNo - 1][index], Convert.ToDouble(vParts[0]));
                            else
                                YJKColumn.Mdlv[floorNo - 1][index] = Convert.ToDouble(vParts[0]);
                        }

                        // Only the first usable matching entry receives the row's results.
                        break;
                    }
                }

            }
        }//读取柱配筋计算结果
        /// <summary>
        /// Scans one text file per floor for node blocks and, for the column on each block's node,
        /// raises MdlAsv0 to the larger of two shear readings and replaces the seismic grade when
        /// the block gives one.
        /// </summary>
        private void ReadSeismicGradeFiles()
        {
            string filePath = null;
            for (int floor = 0; floor < YJKMdlFloor.FloorNum; floor++)
            {
                // The path is the model folder plus a looked-up prefix, the one-based floor number
                // and a looked-up suffix.
                filePath = ModelPath + TextResources.StringTable.DecodeLookup(9430) + (floor + 1).ToString() + TextResources.StringTable.DecodeLookup(9456);
                // A missing file is reported in a message box and only that floor is skipped.
                if (!File.Exists(filePath))
                {
                    MessageBox.Show(filePath + TextResources.StringTable.DecodeLookup(9918));
                    continue;//跳过没有定义的层
                }
                try
                {
                    string line;
                    FileStream stream = new FileStream(filePath, FileMode.Open);
                    StreamReader reader = new StreamReader(stream, Encoding.Default);
                    // Reading stops at end of file, at an empty last line, or at a line holding
                    // the stop marker.
                    while ((line = reader.ReadLine()) != null && !(line == "" && reader.EndOfStream) && !line.Contains(TextResources.StringTable.DecodeLookup(9510)))
                    {
                        string[] parts;
                        int nodeId;
                        // The readings start at -1 for each outer line, so values never carry over
                        // from one block to the next.
                        double maxShear = -1;
                        double denseShear = -1;
                        int seismicGrade = -1;

                        if (line.Contains(TextResources.StringTable.DecodeLookup(9964)))
                        {

                            parts = line.Split(new char[] { '#', ',', '(', ')', '=', ':' }, StringSplitOptions.RemoveEmptyEntries);
                            // The node ID is the fourth token of the header line after splitting.
                            nodeId = Convert.ToInt32(parts[3]);
                            // A block runs until a blank line or the end of the file.
                            while (!string.IsNullOrEmpty(line = reader.ReadLine()))
                            {
                                if (line.Contains(TextResources.StringTable.DecodeLookup(9976)))
                                {
                                    parts = line.Split(new char[] { '#', ',', ' ', '(', ')', '=', ':' }, StringSplitOptions.RemoveEmptyEntries);
                                    try
                                    {
                                        for (int k = 0; k < parts.Length; k++)
                                        {
                                            if (parts[k] == TextResources.StringTable.DecodeLookup(9976) && k < parts.Length - 1)
                                                seismicGrade = Convert.ToInt32(parts[k + 1]);

                                        }

                                    }
                                    catch
                                    {
                                        this.Status = -1;
                                        MessageBox.Show(filePath + TextResources.StringTable.DecodeLookup(9538));
                                    };
                                }

                                // Both shear values are the last token of their lines, and the
                                // first one must come before the second in the block or it is
                                // still -1 when used.
                                if (line.Contains(TextResources.StringTable.DecodeLookup(9992)))
                                {
                                    parts = line.Split(new char[] { '#', ',', '(', ')', '=', ':' }, StringSplitOptions.RemoveEmptyEntries);
                                    maxShear = Convert.ToDouble(parts[parts.Length - 1]);
                                }
                                // The second shear line is the point where the block's values are
                                // written, so any grade line after it in the block is never read.
                                if (line.Contains(TextResources.StringTable.DecodeLookup(10008)))
                                {
                                    parts = line.Split(new char[] { '#', ',', '(', ')', '=', ':' }, StringSplitOptions.RemoveEmptyEntries);
                                    denseShear = Convert.ToDouble(parts[parts.Length - 1]);

                                    // Column entries on this floor are matched by node ID,
                                    // skipping those whose slot index is -1, and the first
                                    // matching entry is updated.
                                    for (int k = 0; k < YJKColumn.ProMdlColumnNodeID[floor].Length; k++)
                                    {
                                        if (YJKColumn.ProMdlColumnNodeID[floor][k] == nodeId && YJKColumn.ProMdlColumnIndex[floor][k] != -1)
                                        {
                                            // The stored value only grows: stored 150 with shears
                                            // 120.4 and 180.9 gives 180, since the larger shear is
                                            // truncated to an int.
                                            YJKColumn.MdlAsv0[floor][YJKColumn.ProMdlColumnIndex[floor][k]] = Math.Max(YJKColumn.MdlAsv0[floor][YJKColumn.ProMdlColumnIndex[floor][k]], (int)Math.Max(maxShear, denseShear));
                                            // A block without a grade line still updates MdlAsv0
                                            // but leaves the grade from ReadColumnMaterials as it
                                            // was.
                                            if (seismicGrade == -1)
                                                break;
                                            YJKColumn.MdlSeismisGrade[floor][YJKColumn.ProMdlColumnIndex[floor][k]] = seismicGrade;
                                            break;
                                        }
                                    }
                                    // After the write, the rest of the block is left to the outer
                                    // loop, which reads on until it finds the next header line.
                                    break;
                                }



                            }
                        }

                    }
                    // The reader and stream are closed only when the floor's file is read without
                    // an exception.
                    reader.Close();
                    stream.Close();
                }
                catch
                {
                    // Any exception while reading a floor sets Status to -1 and stops the loop, so
                    // later floors are not read.
                    this.Status = -1;
                    break;
                }
            }

        }//读取柱计算书上的柱端剪力
        /// <summary>
        /// Builds the whole-wall tables one floor at a time from a count query and a wall query,
        /// resolving end node locations and wall element slots, then calls GetSIMIndex once every
        /// floor is filled.
        /// </summary>
        private void LoadWholeWalls()
        {
            // Only the outer per-floor arrays are created here; each floor's inner arrays are
            // allocated after its wall count is known.
            YJKWholeWall.WholeWallID = new long[YJKMdlFloor.FloorNum][];
            YJKWholeWall.ProStartID = new long[YJKMdlFloor.FloorNum][];
            YJKWholeWall.MdlStartID = new long[YJKMdlFloor.FloorNum][];
            YJKWholeWall.ProEndID = new long[YJKMdlFloor.FloorNum][];
            YJKWholeWall.MdlEndID = new long[YJKMdlFloor.FloorNum][];
            YJKWholeWall.MdlWallEleIndex = new int[YJKMdlFloor.FloorNum][][];
            YJKWholeWall.SIMMdlWallEleIndexIndex = new int[YJKMdlFloor.FloorNum][][];
            YJKWholeWall.RelationWithWallEle = new int[YJKMdlFloor.FloorNum][][];
            YJKWholeWall.ProMidNodeID = new long[YJKMdlFloor.FloorNum][][];
            YJKWholeWall.MdlMidNodeIndex = new int[YJKMdlFloor.FloorNum][][];
            YJKWholeWall.MdlMidLoc = new Point[YJKMdlFloor.FloorNum][][];
            YJKWholeWall.MdlStartLoc = new Point[YJKMdlFloor.FloorNum][];
            YJKWholeWall.MdlEndLoc = new Point[YJKMdlFloor.FloorNum][];
            for (int floor = 0; floor < YJKMdlFloor.FloorNum; floor++)
            {
                String sql;
                sql = TextResources.StringTable.DecodeLookup(10024) + (floor + 1).ToString();
                using SQLiteDataReader countReader = sqlHelper.RunQuery(sql);
                // The count query returns one row whose first field is the number of walls on the
                // floor.
                countReader.Read();
                int count = Convert.ToInt32(countReader[0].ToString());
                // A floor with no walls keeps null inner arrays, so later code reading these
                // tables has to allow for null floors.
                if (count == 0)
                    continue;
                YJKWholeWall.WholeWallID[floor] = new long[count];
                YJKWholeWall.ProStartID[floor] = new long[count];
                YJKWholeWall.MdlStartID[floor] = new long[count];
                YJKWholeWall.ProEndID[floor] = new long[count];
                YJKWholeWall.MdlEndID[floor] = new long[count];
                YJKWholeWall.MdlWallEleIndex[floor] = new int[count][];
                YJKWholeWall.SIMMdlWallEleIndexIndex[floor] = new int[count][];
                YJKWholeWall.RelationWithWallEle[floor] = new int[count][];
                YJKWholeWall.MdlMidNodeIndex[floor] = new int[count][];
                YJKWholeWall.MdlMidLoc[floor] = new Point[count][];
                YJKWholeWall.MdlStartLoc[floor] = new Point[count];
                YJKWholeWall.MdlEndLoc[floor] = new Point[count];

                sql = TextResources.StringTable.DecodeLookup(10122) + (floor + 1).ToString();
                using SQLiteDataReader wallReader = sqlHelper.RunQuery(sql);
                long stdFloorId = YJKMdlFloor.StdFloorID[floor];
                // Exactly count rows are read from the wall query, so the two queries have to
                // agree on how many walls the floor has.
                for (int wall = 0; wall < count; wall++)
                {
                    wallReader.Read();
                    YJKWholeWall.WholeWallID[floor][wall] = Convert.ToInt32(wallReader[0]);
                    // The start and end node IDs are tried at fields 8 and 9, then 7 and 8, then 6
                    // and 7, each time moving on when conversion throws; if the last pair also
                    // fails, the exception leaves this method.
                    try
                    {
                        YJKWholeWall.ProStartID[floor][wall] = Convert.ToInt32(wallReader[8]);
                        YJKWholeWall.ProEndID[floor][wall] = Convert.ToInt32(wallReader[9]);
                    }
                    catch
                    {
                        try
                        {
                            YJKWholeWall.ProStartID[floor][wall] = Convert.ToInt32(wallReader[7]);
                            YJKWholeWall.ProEndID[floor][wall] = Convert.ToInt32(wallReader[8]);
                        }
                        catch
                        {
                            YJKWholeWall.ProStartID[floor][wall] = Convert.ToInt32(wallReader[6]);
                            YJKWholeWall.ProEndID[floor][wall] = Convert.ToInt32(wallReader[7]);
                        }

                    }


                    int startFound = 0;
                    // Node tables are indexed one above the floor index, and the lookup tries that
                    // entry first and falls back to the floor's own entry only when no ID matches.
                    for (int n = 0; n < YJKNode.ProMdlNodeID[floor + 1].Length; n++)
                    {
                        if (YJKNode.ProMdlNodeID[floor + 1][n] == YJKWholeWall.ProStartID[floor][wall])
                        {
                            YJKWholeWall.MdlStartLoc[floor][wall] = new Point(YJKNode.ProMdlNodeLoc[floor + 1][n]);
                            startFound++;
                            break;
                        }
                    }
                    // If neither node table has the ID, the start location stays at its default
                    // value.
                    if (startFound == 0)
                    {
                        for (int n = 0; n < YJKNode.ProMdlNodeID[floor].Length; n++)
                        {
                            if (YJKNode.ProMdlNodeID[floor][n] == YJKWholeWall.ProStartID[floor][wall])
                            {
                                YJKWholeWall.MdlStartLoc[floor][wall] = new Point(YJKNode.ProMdlNodeLoc[floor][n]);
                                startFound++;
                                break;
                            }
                        }
                    }
                    int endFound = 0;
                    // The end node is resolved in the same way as the start node, with the same
                    // fallback and the same default when nothing matches.
                    for (int n = 0; n < YJKNode.ProMdlNodeID[floor + 1].Length; n++)
                    {
                        if (YJKNode.ProMdlNodeID[floor + 1][n] == YJKWholeWall.ProEndID[floor][wall])
                        {
                            endFound++;
                            YJKWholeWall.MdlEndLoc[floor][wall] = new Point(YJKNode.ProMdlNodeLoc[floor + 1][n]);
                            break;
                        }
                    }
                    if (endFound == 0)
                    {
                        for (int n = 0; n < YJKNode.ProMdlNodeID[floor].Length; n++)
                        {
                            if (YJKNode.ProMdlNodeID[floor][n] == YJKWholeWall.ProEndID[floor][wall])
                            {
                                endFound++;
                                YJKWholeWall.MdlEndLoc[floor][wall] = new Point(YJKNode.ProMdlNodeLoc[floor][n]);
                                break;
                            }
                        }
                    }
                    // Field 4 holds the wall numbers that make up this wall and field 3 its middle
                    // node IDs, both as delimited lists.
                    string[] wallNos = wallReader[4].ToString().Split(new char[] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);
                    string[] midNodeIds = wallReader[3].ToString().Split(new char[] { '#', ',', '(', ')', ':' }, StringSplitOptions.RemoveEmptyEntries);
                    YJKWholeWall.MdlWallEleIndex[floor][wall] = new int[wallNos.Length];
                    YJKWholeWall.RelationWithWallEle[floor][wall] = new int[wallNos.Length];
                    YJKWholeWall.MdlMidNodeIndex[floor][wall] = new int[midNodeIds.Length];
                    YJKWholeWall.MdlMidLoc[floor][wall] = new Point[midNodeIds.Length];
                    if (wallNos != null)
                    {
                        // Each listed wall number is matched against this floor's wall elements
                        // with the same standard floor ID; the last match wins, and an unmatched
                        // number leaves slot 0.
                        for (int w = 0; w < wallNos.Length; w++)
                        {
                            for (int e = 0; e < YJKWall.MdlWallStdFlrID[floor].Length; e++)
                            {
                                if (YJKWall.MdlWallStdFlrID[floor][e] == stdFloorId && YJKWall.MdlWallNo[floor][e] == Convert.ToInt32(wallNos[w]))
                                {
                                    YJKWholeWall.MdlWallEleIndex[floor][wall][w] = YJKWall.SIMIndex[floor][e];
                                }
                            }
                        }
                    }

                    // Middle node locations are looked up only in the table one above the floor
                    // index, and an ID that is not found leaves its entry at the default value.
                    for (int m = 0; m < midNodeIds.Length; m++)
                    {
                        int midNodeId = Convert.ToInt32(midNodeIds[m]);
                        for (int n = 0; n < YJKNode.ProMdlNodeID[floor + 1].Length; n++)
                        {
                            if (midNodeId == YJKNode.ProMdlNodeID[floor + 1][n])
                            {
                                YJKWholeWall.MdlMidLoc[floor][wall][m] = new Point(YJKNode.ProMdlNodeLoc[floor + 1][n]);
                            }
                        }
                    }


                }
            }
            // Runs after all floors are loaded because it works from the filled wall element
            // indices.
            YJKWholeWall.GetSIMIndex();
        }//读取墙梁关系
    }
}
