/*
 * Reads a structural model from a SQLite project database into shared holders: project parameters,
 * standard floors, model floors, joints and axes. It also loads the further tables that
 * ReadFileCommonPart calls. OpenYJKPreFile must run first, because every reader goes through the
 * sqlHelper it creates. Floors must be read before joints, since ReadPretblJoint sizes and places
 * its per-floor node rows from the model floor arrays. Most table readers make two passes: one
 * counts rows whose standard floor column is not -1, and one fills arrays of exactly that size.
 * WriteLevelInfo reuses the floor readers to write a short text file of floor top elevations.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Text;
using DataAccess;
using TextResources;

namespace TORLAREL;

public partial class ReadYJK
{
    /// <summary>
    /// Public entry point. It hands the whole job to WriteLevelInfo, which opens and closes its own
    /// database connection.
    /// </summary>
    public void ReadWriteLevelInfo(string fullPathName)
    {
        WriteLevelInfo(fullPathName);
    }

    /// <summary>
    /// Only the two floor tables are read, and the connection is closed before the file is written.
    /// The output holds two header entries, then the model floor count, then one record per model
    /// floor.
    /// </summary>
    private void WriteLevelInfo(string fullPathName)
    {
        OpenYJKPreFile();
        ReadPretblStdFlrInfo();
        ReadPretblFlrInfo();
        CloseDBconnecting();
        // With zero floors, GetSIMIndex is skipped. The loop below then writes no records, so
        // SIMIndex is never read.
        if (YJKMdlFloor.FloorNum != 0)
        {
            YJKMdlFloor.GetSIMIndex();
        }
        // Create truncates an existing file, so nothing of an earlier, longer file is left.
        FileStream fileStream = File.Open(fullPathName, FileMode.Create);
        StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.Default);
        string value = StringTable.DecodeLookup(6968);
        streamWriter.Write(value);
        value = StringTable.DecodeLookup(268);
        streamWriter.Write(value);
        // The model floor count is appended as text to the lookup entry. For example, 12 floors
        // gives that prefix followed by "12".
        value = StringTable.DecodeLookup(6984) + YJKMdlFloor.FloorNum;
        streamWriter.Write(value);
        value = StringTable.DecodeLookup(268);
        streamWriter.Write(value);
        for (int i = 0; i < YJKMdlFloor.FloorNum; i++)
        {
            // Each record is the floor's SIMIndex, the entry-688 separator and LevelB plus Height,
            // which is the elevation of the floor's top. Both are ints, so the sum is integer:
            // LevelB 3000 and Height 3600 write 6600.
            value = YJKMdlFloor.SIMIndex[i] + StringTable.DecodeLookup(688) + (YJKMdlFloor.LevelB[i] + YJKMdlFloor.Height[i]);
            streamWriter.Write(value);
            value = StringTable.DecodeLookup(268);
            streamWriter.Write(value);
        }
        // Closing the writer flushes its buffered text to the stream. Without it, the last records
        // may never reach the file.
        streamWriter.Close();
        fileStream.Close();
    }

    /// <summary>
    /// Does the same work as the start of ReadFileCommonPart, up to and including model floor SIM
    /// indexing. It does not call CloseDBconnecting.
    /// </summary>
    private void ReadYJKFloor()
    {
        OpenYJKPreFile();
        ReadProjectInfo();
        YJKProInfo.GetStrength();
        ReadPretblStdFlrInfo();
        ReadPretblFlrInfo();
        if (YJKMdlFloor.FloorNum != 0)
        {
            YJKMdlFloor.GetSIMIndex();
        }
    }

    /// <summary>
    /// Loads the whole model in a fixed order. Project info and floors come first, then joints,
    /// which need the model floor arrays. Each element family is read as sections before segments.
    /// Most GetSIMIndex calls are skipped when their count is zero. The connection is left open on
    /// return.
    /// </summary>
    private void ReadFileCommonPart()
    {
        OpenYJKPreFile();
        ReadProjectInfo();
        YJKProInfo.GetStrength();
        ReadPretblStdFlrInfo();
        ReadPretblFlrInfo();
        if (YJKMdlFloor.FloorNum != 0)
        {
            YJKMdlFloor.GetSIMIndex();
        }
        ReadPretblJoint();
        // Unlike the other families, nodes and grids get GetSIMIndex with no zero-count guard.
        YJKNode.GetSIMIndex();
        ReadPretblAxis();
        ReadPretblGrid();
        YJKGrid.GetSIMIndex();
        ReadPretblWallSect();
        if (YJKWallType.WallTypeNum != 0)
        {
            YJKWallType.GetSIMIndex();
        }
        ReadPretblWallSeg();
        UpdatetblWallSeg();
        if (YJKWall.WallNum != 0)
        {
            YJKWall.GetSIMIndex();
        }
        ReadPretblWallHoleDef();
        if (YJKWallHoleType.WallHoleTypeNum != 0)
        {
            YJKWallHoleType.GetSIMIndex();
        }
        ReadPretblWallHole();
        UpdateWallHoleToWall();
        if (YJKWallHole.WallHoleNum != 0)
        {
            YJKWallHole.GetSIMIndex();
        }
        ReadPretblBeamSect();
        if (YJKBeamType.BeamTypeNum != 0)
        {
            YJKBeamType.GetSIMIndex();
        }
        ReadPretblBeamSeg();
        if (YJKBeam.BeamNum != 0)
        {
            YJKBeam.GetSIMIndex();
        }
        ReadPretblSlab();
        if (YJKPlate.PlateNum != 0)
        {
            YJKPlate.GetSIMIndex();
        }
        ReadPretblCantiSlabDef();
        ReadPretblCantiSlab();
        ReadPretblColumnSect();
        ReadPretblColCapSect();
        if (YJKColumnType.ColumnTypeNum != 0)
        {
            YJKColumnType.GetSIMIndex();
        }
        ReadPretblColSeg();
        UpdateColSeg();
        if (YJKColumn.ColumnNum != 0)
        {
            YJKColumn.GetSIMIndex();
        }
        ReadPretblBraceSect();
        if (YJKBraceType.BraceTypeNum != 0)
        {
            YJKBraceType.GetSIMIndex();
        }
        ReadPretblBraceSeg();
        if (YJKBrace.BraceNum != 0)
        {
            YJKBrace.GetSIMIndex();
        }
    }

    public void OpenYJKPreFile()
    {
        // The connection string is a fixed prefix plus new_FileName1. Every Read* method uses
        // sqlHelper, so this must run first.
        databasePath = StringTable.DecodeLookup(6998) + new_FileName1;
        sqlHelper = new SqliteHelper(databasePath);
    }

    public void ReadProjectInfo()
    {
        // Each parameter of the model is its own row, with the value in column 1, in the order
        // ProjectInfo declares them. The load case numbers come from ReadCaseNumbers instead.
        using SQLiteDataReader reader = sqlHelper.RunPrefixedQuery(ProjectInfoSql);
        int valueColumn = 1;
        // Each Read's result is ignored. If the query yields fewer than sixteen rows, reading a
        // column with no current row throws. A value that is not integer text, such as "2.5",
        // makes Convert.ToInt32 throw a FormatException.
        reader.Read();
        YJKProInfo.BasementNum = Convert.ToInt32(reader[valueColumn].ToString());
        reader.Read();
        YJKProInfo.FixedFloor = Convert.ToInt32(reader[valueColumn].ToString());
        reader.Read();
        YJKProInfo.BeamLongRebarType = Convert.ToInt32(reader[valueColumn].ToString());
        reader.Read();
        YJKProInfo.ColumnLongRebarType = Convert.ToInt32(reader[valueColumn].ToString());
        reader.Read();
        YJKProInfo.WallRebarType = Convert.ToInt32(reader[valueColumn].ToString());
        reader.Read();
        YJKProInfo.WallHoriRebarType = Convert.ToInt32(reader[valueColumn].ToString());
        reader.Read();
        YJKProInfo.WallVertRebarType = Convert.ToInt32(reader[valueColumn].ToString());
        reader.Read();
        YJKProInfo.BounDaryEleStirrupRebarTye = Convert.ToInt32(reader[valueColumn].ToString());
        reader.Read();
        YJKProInfo.BeamStirrupRebarType = Convert.ToInt32(reader[valueColumn].ToString());
        reader.Read();
        YJKProInfo.ColumnStirrupRebarType = Convert.ToInt32(reader[valueColumn].ToString());
        reader.Read();
        YJKProInfo.FrameSeismisGrade = Convert.ToInt32(reader[valueColumn].ToString());
        reader.Read();
        YJKProInfo.WallSeismisGrade = Convert.ToInt32(reader[valueColumn].ToString());
        reader.Read();
        YJKProInfo.ColumnDesignCase = Convert.ToInt32(reader[valueColumn].ToString());
        reader.Read();
        YJKProInfo.Seismic_Intensity = Convert.ToInt32(reader[valueColumn].ToString());
        reader.Read();
        YJKProInfo.BeamProtectiveLayerThick = Convert.ToInt32(reader[valueColumn].ToString());
        reader.Read();
        YJKProInfo.WallHoriSpace = Convert.ToInt32(reader[valueColumn].ToString());
    }

    /// <summary>
    /// Fills YJKStdFloor with one entry per standard floor whose ID column is not -1. Column 0 is
    /// the ID, column 1 the number and column 2 the height. Then it loads 24 per-floor parameters
    /// from a separate query for each floor.
    /// </summary>
    public void ReadPretblStdFlrInfo()
    {
        // The QueryInt result is replaced at the end of the counting pass. The arrays are sized
        // from the filtered count only.
        int floorCount = sqlHelper.QueryInt(StdFlrInfoSql);
        SQLiteDataReader reader = sqlHelper.RunPrefixedQuery(StdFlrInfoSql);
        int filteredCount = 0;
        while (reader.Read())
        {
            int floorId = Convert.ToInt32(reader[0].ToString());
            if (floorId != -1)
            {
                filteredCount++;
            }
        }
        floorCount = filteredCount;
        YJKStdFloor.FloorNum = floorCount;
        YJKStdFloor.FloorID = new long[floorCount];
        YJKStdFloor.FLoorNo = new int[floorCount];
        YJKStdFloor.Height = new double[floorCount];
        YJKStdFloor.SingleStdFloor = new SingleStandFloor[floorCount];
        reader.Close();
        int floorIndex = 0;
        reader = sqlHelper.RunPrefixedQuery(StdFlrInfoSql);
        // The second pass keeps the same -1 filter, so floorIndex stays in step with the count
        // from the first pass. The floorIndex < floorCount test stops writes past the arrays.
        while (reader.Read() && floorIndex < floorCount)
        {
            int floorId = Convert.ToInt32(reader[0].ToString());
            if (floorId != -1)
            {
                int idx = 0;
                YJKStdFloor.FloorID[floorIndex] = Convert.ToInt32(reader[idx].ToString());
                idx++;
                YJKStdFloor.FLoorNo[floorIndex] = Convert.ToInt32(reader[idx].ToString());
                idx++;
                YJKStdFloor.Height[floorIndex] = Convert.ToDouble(reader[idx].ToString());
                idx++;
                floorIndex++;
            }
        }
        reader.Close();
        for (int i = 0; i < YJKStdFloor.FloorID.Length; i++)
        {
            YJKStdFloor.SingleStdFloor[i] = new SingleStandFloor();
            // One parameter query runs per standard floor, keyed by its FloorID. Values are taken
            // from column 2, one row per parameter, in the fixed order assigned below.
            string sql = StringTable.DecodeLookup(7026) + YJKStdFloor.FloorID[i];
            SQLiteDataReader paramReader = sqlHelper.RunQuery(sql);
            int valueColumn = 2;
            paramReader.Read();
            int beamProThick = Convert.ToInt32(paramReader[valueColumn].ToString());
            // A value of 999 or more is replaced by DefaultBeamProThick. ColumnProThick below does
            // the same with DefaultColumnProThick.
            YJKStdFloor.SingleStdFloor[i].BeamProThick = ((beamProThick >= 999) ? DefaultBeamProThick : Convert.ToInt32(paramReader[valueColumn].ToString()));
            paramReader.Read();
            YJKStdFloor.SingleStdFloor[i].FloorThick = Convert.ToInt32(paramReader[valueColumn].ToString());
            paramReader.Read();
            // Concrete grades are divided by 10 in integer arithmetic, so the fraction is dropped:
            // 300 gives 30 and 305 also gives 30.
            YJKStdFloor.SingleStdFloor[i].FloorConcGrade = Convert.ToInt32(paramReader[valueColumn].ToString()) / 10;
            paramReader.Read();
            YJKStdFloor.SingleStdFloor[i].FloorProThick = Convert.ToInt32(paramReader[valueColumn].ToString());
            paramReader.Read();
            YJKStdFloor.SingleStdFloor[i].ColumnConcGrade = Convert.ToInt32(paramReader[valueColumn].ToString()) / 10;
            paramReader.Read();
            YJKStdFloor.SingleStdFloor[i].BeamConcGrade = Convert.ToInt32(paramReader[valueColumn].ToString()) / 10;
            paramReader.Read();
            YJKStdFloor.SingleStdFloor[i].WallConcGrade = Convert.ToInt32(paramReader[valueColumn].ToString()) / 10;
            paramReader.Read();
            YJKStdFloor.SingleStdFloor[i].BeamLongRebarGrade = Convert.ToInt32(paramReader[valueColumn].ToString());
            paramReader.Read();
            YJKStdFloor.SingleStdFloor[i].ColumnLongRebarGrade = Convert.ToInt32(paramReader[valueColumn].ToString());
            paramReader.Read();
            // Masonry grades divide by 10.0 and keep the fraction: a stored 75 gives 7.5.
            YJKStdFloor.SingleStdFloor[i].MasonryMortarGrade = Convert.ToInt32(paramReader[valueColumn].ToString()) / 10.0;
            paramReader.Read();
            YJKStdFloor.SingleStdFloor[i].MasonryBrickGrade = Convert.ToInt32(paramReader[valueColumn].ToString()) / 10.0;
            paramReader.Read();
            YJKStdFloor.SingleStdFloor[i].MasonryConcGrade = Convert.ToInt32(paramReader[valueColumn].ToString()) / 10.0;
            paramReader.Read();
            YJKStdFloor.SingleStdFloor[i].WallLongRebarGrade = Convert.ToInt32(paramReader[valueColumn].ToString());
            paramReader.Read();
            YJKStdFloor.SingleStdFloor[i].MortarType = Convert.ToInt32(paramReader[valueColumn].ToString());
            paramReader.Read();
            YJKStdFloor.SingleStdFloor[i].ColumnProThick = ((Convert.ToInt32(paramReader[valueColumn].ToString()) >= 999) ? DefaultColumnProThick : Convert.ToInt32(paramReader[valueColumn].ToString()));
            paramReader.Read();
            YJKStdFloor.SingleStdFloor[i].BraceConcGrade = Convert.ToInt32(paramReader[valueColumn].ToString()) / 10;
            paramReader.Read();
            YJKStdFloor.SingleStdFloor[i].ColumnStirrupGrade = Convert.ToInt32(paramReader[valueColumn].ToString());
            paramReader.Read();
            YJKStdFloor.SingleStdFloor[i].BeamStirrupGrade = Convert.ToInt32(paramReader[valueColumn].ToString());
            paramReader.Read();
            YJKStdFloor.SingleStdFloor[i].BounDaryEleStirrupGrade = Convert.ToInt32(paramReader[valueColumn].ToString());
            paramReader.Read();
            YJKStdFloor.SingleStdFloor[i].WallHorizRebarGrade = Convert.ToInt32(paramReader[valueColumn].ToString());
            paramReader.Read();
            YJKStdFloor.SingleStdFloor[i].WallVerticalRebarGrade = Convert.ToInt32(paramReader[valueColumn].ToString());
            paramReader.Read();
            YJKStdFloor.SingleStdFloor[i].SteelGrade = Convert.ToInt32(paramReader[valueColumn].ToString());
            paramReader.Read();
            // Dead and live loads are the only parameters parsed as doubles, so they accept
            // decimal text.
            YJKStdFloor.SingleStdFloor[i].FloorDeadLoad = Convert.ToDouble(paramReader[valueColumn].ToString());
            paramReader.Read();
            YJKStdFloor.SingleStdFloor[i].FloorLiveLoad = Convert.ToDouble(paramReader[valueColumn].ToString());
            paramReader.Close();
        }
    }

    public void AttachHoleToWall()
    {
    }

    /// <summary>
    /// Fills YJKMdlFloor with one entry per row whose standard floor column is not -1. Column 0 is
    /// the ID, column 1 the number, column 3 the standard floor ID, column 4 LevelB and column 5
    /// Height. Column 2 is skipped. ReadPretblJoint later uses StdFloorID, LevelB and Height for
    /// node placement.
    /// </summary>
    public void ReadPretblFlrInfo()
    {
        int floorCount = sqlHelper.QueryInt(FlrInfoSql);
        SQLiteDataReader reader = sqlHelper.RunPrefixedQuery(FlrInfoSql);
        int filteredCount = 0;
        while (reader.Read())
        {
            int stdFloorId = Convert.ToInt32(reader[3].ToString());
            if (stdFloorId != -1)
            {
                filteredCount++;
            }
        }
        floorCount = filteredCount;
        YJKMdlFloor.FloorNum = floorCount;
        YJKMdlFloor.FloorID = new long[floorCount];
        YJKMdlFloor.FLoorNo = new int[floorCount];
        YJKMdlFloor.StdFloorID = new long[floorCount];
        YJKMdlFloor.LevelB = new int[floorCount];
        YJKMdlFloor.Height = new int[floorCount];
        int floorIndex = 0;
        reader.Close();
        reader = sqlHelper.RunPrefixedQuery(FlrInfoSql);
        while (reader.Read() && floorIndex < floorCount)
        {
            int stdFloorId = Convert.ToInt32(reader[3].ToString());
            if (stdFloorId != -1)
            {
                int idx = 0;
                YJKMdlFloor.FloorID[floorIndex] = Convert.ToInt32(reader[idx].ToString());
                idx++;
                YJKMdlFloor.FLoorNo[floorIndex] = Convert.ToInt32(reader[idx].ToString());
                // Adding 2 steps over column 2, which is not stored, onto the standard floor ID in
                // column 3.
                idx += 2;
                YJKMdlFloor.StdFloorID[floorIndex] = Convert.ToInt32(reader[idx].ToString());
                idx++;
                // LevelB and Height are parsed as ints, so decimal text in either column throws a
                // FormatException.
                YJKMdlFloor.LevelB[floorIndex] = Convert.ToInt32(reader[idx].ToString());
                idx++;
                YJKMdlFloor.Height[floorIndex] = Convert.ToInt32(reader[idx].ToString());
                floorIndex++;
            }
        }
        reader.Close();
    }

    /// <summary>
    /// First builds the flat node list from the joint table, keeping rows whose column 2 is not -1.
    /// Then it builds per-model-floor node rows by repeating the nodes of each model floor's
    /// standard floor, at that floor's bottom and top elevations.
    /// </summary>
    public void ReadPretblJoint()
    {
        int nodeCount = sqlHelper.QueryInt(JointSql);
        SQLiteDataReader reader = sqlHelper.RunPrefixedQuery(JointSql);
        // NodeNum and the per-node arrays are sized from QueryInt, before the -1 filter on column
        // 2 is counted; they are cut to the nodes actually read below.
        YJKNode.NodeNum = nodeCount;
        YJKNode.NodeID = new long[nodeCount];
        YJKNode.NodeNo = new int[nodeCount];
        YJKNode.StdFlrID = new long[nodeCount];
        YJKNode.x = new double[nodeCount];
        YJKNode.y = new double[nodeCount];
        YJKNode.z_offset = new double[nodeCount];
        // These jagged arrays have FloorNum + 1 rows. Row 0 is the bottom of floor 0, and row k,
        // for k of 1 or more, is the top of floor k - 1. Adjacent floors therefore share one row
        // of nodes.
        YJKNode.MdlNodeID = new long[YJKMdlFloor.FloorNum + 1][];
        YJKNode.MdlNodeLoc = new Point[YJKMdlFloor.FloorNum + 1][];
        YJKNode.IsAdd = new int[YJKMdlFloor.FloorNum + 1][];
        int nodeIndex = 0;
        int filteredCount = 0;
        while (reader.Read())
        {
            int stdFlrId = Convert.ToInt32(reader[2].ToString());
            if (stdFlrId != -1)
            {
                filteredCount++;
            }
        }
        reader.Close();
        nodeCount = filteredCount;
        reader = sqlHelper.RunPrefixedQuery(JointSql);
        while (reader.Read() && nodeIndex < nodeCount)
        {
            int stdFlrId = Convert.ToInt32(reader[2].ToString());
            if (stdFlrId != -1)
            {
                int idx = 0;
                // When a row fails to convert, nodeIndex is not advanced, so the next good row fills
                // the same slot.
                try
                {
                    YJKNode.NodeID[nodeIndex] = Convert.ToInt32(reader[idx].ToString());
                    idx++;
                    YJKNode.NodeNo[nodeIndex] = Convert.ToInt32(reader[idx].ToString());
                    idx++;
                    YJKNode.StdFlrID[nodeIndex] = Convert.ToInt32(reader[idx].ToString());
                    idx++;
                    YJKNode.x[nodeIndex] = Convert.ToDouble(reader[idx].ToString());
                    idx++;
                    YJKNode.y[nodeIndex] = Convert.ToDouble(reader[idx].ToString());
                    idx++;
                    YJKNode.z_offset[nodeIndex] = Convert.ToDouble(reader[idx].ToString());
                    nodeIndex++;
                }
                catch
                {
                }
            }
        }
        reader.Close();
        // NodeNum and every flat array are cut to nodeIndex, the number of rows that converted.
        // They stay equal in length.
        YJKNode.NodeNum = nodeIndex;
        Array.Resize(ref YJKNode.NodeID, nodeIndex);
        Array.Resize(ref YJKNode.NodeNo, nodeIndex);
        Array.Resize(ref YJKNode.StdFlrID, nodeIndex);
        Array.Resize(ref YJKNode.x, nodeIndex);
        Array.Resize(ref YJKNode.y, nodeIndex);
        Array.Resize(ref YJKNode.z_offset, nodeIndex);
        for (int i = 0; i < YJKMdlFloor.FloorNum; i++)
        {
            // The first query returns, in column 0, the node count of this model floor's standard
            // floor. The second query, built below, returns those nodes with ID, x, y and z offset
            // in columns 0, 3, 4 and 5, the same layout the joint table uses.
            string sql = StringTable.DecodeLookup(7120) + YJKMdlFloor.StdFloorID[i];
            reader.Close();
            reader = sqlHelper.RunQuery(sql);
            reader.Read();
            int floorNodeCount = Convert.ToInt32(reader[0].ToString());
            // With zero nodes, this floor's top row stays null. For floor 0, its bottom row 0
            // stays null as well.
            if (floorNodeCount == 0)
            {
                continue;
            }
            // Only floor 0 allocates two rows, its bottom and its top. Every later floor allocates
            // just its top row, i + 1, because its bottom is the previous floor's top.
            if (i == 0)
            {
                YJKNode.MdlNodeID[i] = new long[floorNodeCount];
                YJKNode.MdlNodeLoc[i] = new Point[floorNodeCount];
                YJKNode.MdlNodeID[i + 1] = new long[floorNodeCount];
                YJKNode.MdlNodeLoc[i + 1] = new Point[floorNodeCount];
                YJKNode.IsAdd[i] = new int[floorNodeCount];
                YJKNode.IsAdd[i + 1] = new int[floorNodeCount];
                for (int j = 0; j < floorNodeCount; j++)
                {
                    YJKNode.IsAdd[i][j] = 0;
                    YJKNode.IsAdd[i + 1][j] = 0;
                }
            }
            else
            {
                YJKNode.MdlNodeID[i + 1] = new long[floorNodeCount];
                YJKNode.MdlNodeLoc[i + 1] = new Point[floorNodeCount];
                YJKNode.IsAdd[i + 1] = new int[floorNodeCount];
                for (int j = 0; j < floorNodeCount; j++)
                {
                    YJKNode.IsAdd[i + 1][j] = 0;
                }
            }
            sql = StringTable.DecodeLookup(7218) + YJKMdlFloor.StdFloorID[i];
            reader.Close();
            reader = sqlHelper.RunQuery(sql);
            if (i == 0)
            {
                for (int k = 0; k < floorNodeCount; k++)
                {
                    try
                    {
                        reader.Read();
                        // Model node IDs are the joint ID times 1000 plus the row index. Joint 57
                        // gives 57000 on row 0 and 57001 on row 1. Distinct IDs per row therefore
                        // rely on there being fewer than 1000 rows.
                        YJKNode.MdlNodeID[i][k] = Convert.ToInt64(reader[0].ToString()) * 1000 + i;
                        YJKNode.MdlNodeLoc[i][k] = new Point();
                        YJKNode.MdlNodeLoc[i][k].x = Convert.ToDouble(reader[3].ToString());
                        YJKNode.MdlNodeLoc[i][k].y = Convert.ToDouble(reader[4].ToString());
                        // The bottom z is the joint's z offset plus LevelB. The top z below also
                        // adds Height: offset 0, LevelB 3000 and Height 3600 give 3000 and 6600.
                        YJKNode.MdlNodeLoc[i][k].z = Convert.ToDouble(reader[5].ToString()) + YJKMdlFloor.LevelB[i];
                        YJKNode.MdlNodeID[i + 1][k] = Convert.ToInt64(reader[0].ToString()) * 1000 + i + 1;
                        YJKNode.MdlNodeLoc[i + 1][k] = new Point();
                        YJKNode.MdlNodeLoc[i + 1][k].x = Convert.ToDouble(reader[3].ToString());
                        YJKNode.MdlNodeLoc[i + 1][k].y = Convert.ToDouble(reader[4].ToString());
                        YJKNode.MdlNodeLoc[i + 1][k].z = Convert.ToDouble(reader[5].ToString()) + YJKMdlFloor.LevelB[i] + YJKMdlFloor.Height[i];
                    }
                    catch
                    {
                        // A row that is missing or fails to convert shrinks the count and the row
                        // arrays by one. The index is held so the next row fills the same slot.
                        // Only the ID and location arrays shrink. The IsAdd rows keep the length
                        // from the count query.
                        floorNodeCount--;
                        k--;
                        System.Array.Resize(ref YJKNode.MdlNodeID[i], YJKNode.MdlNodeID[i].Length - 1);
                        System.Array.Resize(ref YJKNode.MdlNodeLoc[i], YJKNode.MdlNodeLoc[i].Length - 1);
                        System.Array.Resize(ref YJKNode.MdlNodeID[i + 1], YJKNode.MdlNodeID[i + 1].Length - 1);
                        System.Array.Resize(ref YJKNode.MdlNodeLoc[i + 1], YJKNode.MdlNodeLoc[i + 1].Length - 1);
                    }
                }
                continue;
            }
            // For floors above the first, nodes are written only into row i + 1, at this floor's
            // top elevation. The catch below shrinks the arrays and holds the index in the same
            // way as the floor 0 case.
            for (int l = 0; l < floorNodeCount; l++)
            {
                try
                {
                    reader.Read();
                    YJKNode.MdlNodeID[i + 1][l] = Convert.ToInt64(reader[0].ToString()) * 1000 + i + 1;
                    YJKNode.MdlNodeLoc[i + 1][l] = new Point();
                    YJKNode.MdlNodeLoc[i + 1][l].x = Convert.ToDouble(reader[3].ToString());
                    YJKNode.MdlNodeLoc[i + 1][l].y = Convert.ToDouble(reader[4].ToString());
                    YJKNode.MdlNodeLoc[i + 1][l].z = Convert.ToDouble(reader[5].ToString()) + YJKMdlFloor.LevelB[i] + YJKMdlFloor.Height[i];
                }
                catch
                {
                    floorNodeCount--;
                    l--;
                    System.Array.Resize(ref YJKNode.MdlNodeID[i + 1], YJKNode.MdlNodeID[i + 1].Length - 1);
                    System.Array.Resize(ref YJKNode.MdlNodeLoc[i + 1], YJKNode.MdlNodeLoc[i + 1].Length - 1);
                }
            }
        }
        reader.Close();
        // Runs only after every model node row has been filled and trimmed, so it sees the final
        // array lengths.
        YJKNode.GetMdlTotalNum();
    }

    /// <summary>
    /// Fills YJKAxis with rows whose standard floor column, column 2, is not -1. Columns 0 to 4
    /// hold the ID, number, standard floor ID, start point ID and end point ID. IsArc is derived
    /// from the start point ID.
    /// </summary>
    public void ReadPretblAxis()
    {
        int axisCount = sqlHelper.QueryInt(AxisSql);
        SQLiteDataReader reader = sqlHelper.RunPrefixedQuery(AxisSql);
        int filteredCount = 0;
        while (reader.Read())
        {
            int stdFlrId = Convert.ToInt32(reader[2].ToString());
            if (stdFlrId != -1)
            {
                filteredCount++;
            }
        }
        axisCount = filteredCount;
        YJKAxis.AxisNum = axisCount;
        YJKAxis.AxisID = new long[axisCount];
        YJKAxis.AxisNo = new int[axisCount];
        YJKAxis.StdFlrID = new long[axisCount];
        YJKAxis.StartPointID = new long[axisCount];
        YJKAxis.EndPointID = new long[axisCount];
        YJKAxis.IsArc = new int[axisCount];
        int axisIndex = 0;
        reader.Close();
        reader = sqlHelper.RunPrefixedQuery(AxisSql);
        while (reader.Read() && axisIndex < axisCount)
        {
            int stdFlrId = Convert.ToInt32(reader[2].ToString());
            if (stdFlrId != -1)
            {
                int idx = 0;
                YJKAxis.AxisID[axisIndex] = Convert.ToInt32(reader[idx].ToString());
                idx++;
                YJKAxis.AxisNo[axisIndex] = Convert.ToInt32(reader[idx].ToString());
                idx++;
                YJKAxis.StdFlrID[axisIndex] = Convert.ToInt32(reader[idx].ToString());
                idx++;
                YJKAxis.StartPointID[axisIndex] = Convert.ToInt32(reader[idx].ToString());
                idx++;
                YJKAxis.EndPointID[axisIndex] = Convert.ToInt32(reader[idx].ToString());
                // IsArc is set to 1 when the start point ID is negative and to -1 otherwise. A
                // start ID of -12 gives 1, and 0 or 5 gives -1.
                if (YJKAxis.StartPointID[axisIndex] < 0)
                {
                    YJKAxis.IsArc[axisIndex] = 1;
                }
                else
                {
                    YJKAxis.IsArc[axisIndex] = -1;
                }
                axisIndex++;
            }
        }
        reader.Close();
    }
}
