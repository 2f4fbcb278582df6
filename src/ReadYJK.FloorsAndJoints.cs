using System;
using System.Data.SQLite;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using DataAccess;
using TextResources;

namespace TORLAREL;

public partial class ReadYJK
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ReadWriteLevelInfo(string fullPathName)
    {
        WriteLevelInfo(fullPathName);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void WriteLevelInfo(string fullPathName)
    {
        // The connection is closed before the file is written, so everything the file needs must
        // already be held in YJKMdlFloor.
        OpenYJKPreFile();
        ReadPretblStdFlrInfo();
        ReadPretblFlrInfo();
        CloseDBconnecting();
        // GetSIMIndex runs only when at least one floor was read; with zero floors the loop below
        // writes no floor lines, and only the two header lines are written.
        if (YJKMdlFloor.FloorNum != 0)
        {
            YJKMdlFloor.GetSIMIndex();
        }
        // Create truncates an existing file, so nothing of an earlier, longer file is left.
        FileStream fileStream = File.Open(fullPathName, FileMode.Create);
        // Encoding.Default is the machine's ANSI code page, so the text depends on the system
        // locale.
        StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.Default);
        string value = StringTable.DecodeLookup(6968);
        streamWriter.Write(value);
        value = StringTable.DecodeLookup(268);
        streamWriter.Write(value);
        value = StringTable.DecodeLookup(6984) + YJKMdlFloor.FloorNum;
        streamWriter.Write(value);
        value = StringTable.DecodeLookup(268);
        streamWriter.Write(value);
        for (int i = 0; i < YJKMdlFloor.FloorNum; i++)
        {
            // Each floor line is its index, a separator, then the top elevation LevelB + Height;
            // for example, LevelB 3000 and Height 3300 give 6300. Both are ints, so the sum is
            // integer.
            value = YJKMdlFloor.SIMIndex[i] + StringTable.DecodeLookup(688) + (YJKMdlFloor.LevelB[i] + YJKMdlFloor.Height[i]);
            streamWriter.Write(value);
            value = StringTable.DecodeLookup(268);
            streamWriter.Write(value);
        }
        streamWriter.Close();
        fileStream.Close();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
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

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ReadFileCommonPart()
    {
        // The order matters: each GetSIMIndex call follows the read that fills its arrays, and the
        // floor tables come before ReadPretblJoint because node levels are built per model floor.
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
        YJKNode.GetSIMIndex();
        ReadPretblAxis();
        ReadPretblGrid();
        YJKGrid.GetSIMIndex();
        ReadPretblWallSect();
        // GetSIMIndex is skipped when the preceding read found no rows. The same guard repeats for
        // each element type below.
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

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OpenYJKPreFile()
    {
        // The connection string is a fixed prefix plus new_FileName1. Every Read* method uses
        // sqlHelper, so this must run first.
        databasePath = StringTable.DecodeLookup(6998) + new_FileName1;
        sqlHelper = new SqliteHelper(databasePath);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ReadProjectInfo()
    {
        // Each parameter of the model is its own row, with the value in column 1, in the order
        // ProjectInfo declares them. The load case numbers come from ReadCaseNumbers instead.
        using SQLiteDataReader sQLiteDataReader = sqlHelper.RunPrefixedQuery(ProjectInfoSql);
        int num = 1;
        sQLiteDataReader.Read();
        YJKProInfo.BasementNum = Convert.ToInt32(sQLiteDataReader[num].ToString());
        sQLiteDataReader.Read();
        YJKProInfo.FixedFloor = Convert.ToInt32(sQLiteDataReader[num].ToString());
        sQLiteDataReader.Read();
        YJKProInfo.BeamLongRebarType = Convert.ToInt32(sQLiteDataReader[num].ToString());
        sQLiteDataReader.Read();
        YJKProInfo.ColumnLongRebarType = Convert.ToInt32(sQLiteDataReader[num].ToString());
        sQLiteDataReader.Read();
        YJKProInfo.WallRebarType = Convert.ToInt32(sQLiteDataReader[num].ToString());
        sQLiteDataReader.Read();
        YJKProInfo.WallHoriRebarType = Convert.ToInt32(sQLiteDataReader[num].ToString());
        sQLiteDataReader.Read();
        YJKProInfo.WallVertRebarType = Convert.ToInt32(sQLiteDataReader[num].ToString());
        sQLiteDataReader.Read();
        YJKProInfo.BounDaryEleStirrupRebarTye = Convert.ToInt32(sQLiteDataReader[num].ToString());
        sQLiteDataReader.Read();
        YJKProInfo.BeamStirrupRebarType = Convert.ToInt32(sQLiteDataReader[num].ToString());
        sQLiteDataReader.Read();
        YJKProInfo.ColumnStirrupRebarType = Convert.ToInt32(sQLiteDataReader[num].ToString());
        sQLiteDataReader.Read();
        YJKProInfo.FrameSeismisGrade = Convert.ToInt32(sQLiteDataReader[num].ToString());
        sQLiteDataReader.Read();
        YJKProInfo.WallSeismisGrade = Convert.ToInt32(sQLiteDataReader[num].ToString());
        sQLiteDataReader.Read();
        YJKProInfo.ColumnDesignCase = Convert.ToInt32(sQLiteDataReader[num].ToString());
        sQLiteDataReader.Read();
        YJKProInfo.Seismic_Intensity = Convert.ToInt32(sQLiteDataReader[num].ToString());
        sQLiteDataReader.Read();
        YJKProInfo.BeamProtectiveLayerThick = Convert.ToInt32(sQLiteDataReader[num].ToString());
        sQLiteDataReader.Read();
        YJKProInfo.WallHoriSpace = Convert.ToInt32(sQLiteDataReader[num].ToString());
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ReadPretblStdFlrInfo()
    {
        // This count is replaced below by the count of rows whose first column is not -1; arrays
        // are sized from that filtered count.
        int num = sqlHelper.QueryInt(StdFlrInfoSql);
        SQLiteDataReader sQLiteDataReader = sqlHelper.RunPrefixedQuery(StdFlrInfoSql);
        int num2 = 0;
        while (sQLiteDataReader.Read())
        {
            int num3 = Convert.ToInt32(sQLiteDataReader[0].ToString());
            if (num3 != -1)
            {
                num2++;
            }
        }
        num = num2;
        YJKStdFloor.FloorNum = num;
        YJKStdFloor.FloorID = new long[num];
        YJKStdFloor.FLoorNo = new int[num];
        YJKStdFloor.Height = new double[num];
        YJKStdFloor.SingleStdFloor = new SingleStandFloor[num];
        sQLiteDataReader.Close();
        int num4 = 0;
        sQLiteDataReader = sqlHelper.RunPrefixedQuery(StdFlrInfoSql);
        // The second pass keeps the same -1 filter, so num4 stays in step with the count from the
        // first pass. The num4 < num test stops writes past the arrays.
        while (sQLiteDataReader.Read() && num4 < num)
        {
            int num3 = Convert.ToInt32(sQLiteDataReader[0].ToString());
            if (num3 != -1)
            {
                int num5 = 0;
                // Column order is FloorID, FLoorNo, Height, at columns 0, 1 and 2.
                YJKStdFloor.FloorID[num4] = Convert.ToInt32(sQLiteDataReader[num5].ToString());
                num5++;
                YJKStdFloor.FLoorNo[num4] = Convert.ToInt32(sQLiteDataReader[num5].ToString());
                num5++;
                YJKStdFloor.Height[num4] = Convert.ToDouble(sQLiteDataReader[num5].ToString());
                num5++;
                num4++;
            }
        }
        sQLiteDataReader.Close();
        for (int i = 0; i < YJKStdFloor.FloorID.Length; i++)
        {
            YJKStdFloor.SingleStdFloor[i] = new SingleStandFloor();
            // Each parameter of a standard floor is its own row, with the value in column 2.
            // Fields are assigned by row order, so inserting or reordering a Read shifts every
            // later field.
            string sql = StringTable.DecodeLookup(7026) + YJKStdFloor.FloorID[i];
            SQLiteDataReader sQLiteDataReader2 = sqlHelper.RunQuery(sql);
            int num6 = 2;
            sQLiteDataReader2.Read();
            int num3 = Convert.ToInt32(sQLiteDataReader2[num6].ToString());
            // A value of 999 or more is replaced by DefaultRetryCount. ColumnProThick below does
            // the same with DefaultTimeoutSeconds.
            YJKStdFloor.SingleStdFloor[i].BeamProThick = ((num3 >= 999) ? DefaultRetryCount : Convert.ToInt32(sQLiteDataReader2[num6].ToString()));
            sQLiteDataReader2.Read();
            YJKStdFloor.SingleStdFloor[i].FloorThick = Convert.ToInt32(sQLiteDataReader2[num6].ToString());
            sQLiteDataReader2.Read();
            // Concrete grades are stored times ten and divided with integer division; for example,
            // 305 becomes 30.
            YJKStdFloor.SingleStdFloor[i].FloorConcGrade = Convert.ToInt32(sQLiteDataReader2[num6].ToString()) / 10;
            sQLiteDataReader2.Read();
            YJKStdFloor.SingleStdFloor[i].FloorProThick = Convert.ToInt32(sQLiteDataReader2[num6].ToString());
            sQLiteDataReader2.Read();
            YJKStdFloor.SingleStdFloor[i].ColumnConcGrade = Convert.ToInt32(sQLiteDataReader2[num6].ToString()) / 10;
            sQLiteDataReader2.Read();
            YJKStdFloor.SingleStdFloor[i].BeamConcGrade = Convert.ToInt32(sQLiteDataReader2[num6].ToString()) / 10;
            sQLiteDataReader2.Read();
            YJKStdFloor.SingleStdFloor[i].WallConcGrade = Convert.ToInt32(sQLiteDataReader2[num6].ToString()) / 10;
            sQLiteDataReader2.Read();
            YJKStdFloor.SingleStdFloor[i].BeamLongRebarGrade = Convert.ToInt32(sQLiteDataReader2[num6].ToString());
            sQLiteDataReader2.Read();
            YJKStdFloor.SingleStdFloor[i].ColumnLongRebarGrade = Convert.ToInt32(sQLiteDataReader2[num6].ToString());
            sQLiteDataReader2.Read();
            // Masonry grades use floating division, so a stored 75 becomes 7.5.
            YJKStdFloor.SingleStdFloor[i].MasonryMortarGrade = (double)Convert.ToInt32(sQLiteDataReader2[num6].ToString()) / 10.0;
            sQLiteDataReader2.Read();
            YJKStdFloor.SingleStdFloor[i].MasonryBrickGrade = (double)Convert.ToInt32(sQLiteDataReader2[num6].ToString()) / 10.0;
            sQLiteDataReader2.Read();
            YJKStdFloor.SingleStdFloor[i].MasonryConcGrade = (double)Convert.ToInt32(sQLiteDataReader2[num6].ToString()) / 10.0;
            sQLiteDataReader2.Read();
            YJKStdFloor.SingleStdFloor[i].WallLongRebarGrade = Convert.ToInt32(sQLiteDataReader2[num6].ToString());
            sQLiteDataReader2.Read();
            YJKStdFloor.SingleStdFloor[i].MortarType = Convert.ToInt32(sQLiteDataReader2[num6].ToString());
            sQLiteDataReader2.Read();
            YJKStdFloor.SingleStdFloor[i].ColumnProThick = ((Convert.ToInt32(sQLiteDataReader2[num6].ToString()) >= 999) ? DefaultTimeoutSeconds : Convert.ToInt32(sQLiteDataReader2[num6].ToString()));
            sQLiteDataReader2.Read();
            YJKStdFloor.SingleStdFloor[i].BraceConcGrade = Convert.ToInt32(sQLiteDataReader2[num6].ToString()) / 10;
            sQLiteDataReader2.Read();
            YJKStdFloor.SingleStdFloor[i].ColumnStirrupGrade = Convert.ToInt32(sQLiteDataReader2[num6].ToString());
            sQLiteDataReader2.Read();
            YJKStdFloor.SingleStdFloor[i].BeamStirrupGrade = Convert.ToInt32(sQLiteDataReader2[num6].ToString());
            sQLiteDataReader2.Read();
            YJKStdFloor.SingleStdFloor[i].BounDaryEleStirrupGrade = Convert.ToInt32(sQLiteDataReader2[num6].ToString());
            sQLiteDataReader2.Read();
            YJKStdFloor.SingleStdFloor[i].WallHorizRebarGrade = Convert.ToInt32(sQLiteDataReader2[num6].ToString());
            sQLiteDataReader2.Read();
            YJKStdFloor.SingleStdFloor[i].WallVerticalRebarGrade = Convert.ToInt32(sQLiteDataReader2[num6].ToString());
            sQLiteDataReader2.Read();
            YJKStdFloor.SingleStdFloor[i].SteelGrade = Convert.ToInt32(sQLiteDataReader2[num6].ToString());
            sQLiteDataReader2.Read();
            YJKStdFloor.SingleStdFloor[i].FloorDeadLoad = Convert.ToDouble(sQLiteDataReader2[num6].ToString());
            sQLiteDataReader2.Read();
            YJKStdFloor.SingleStdFloor[i].FloorLiveLoad = Convert.ToDouble(sQLiteDataReader2[num6].ToString());
            sQLiteDataReader2.Close();
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void AttachHoleToWall()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ReadPretblFlrInfo()
    {
        // Rows are kept only when column 3 is not -1. Column 3 is also the one read into
        // StdFloorID.
        int num = sqlHelper.QueryInt(FlrInfoSql);
        SQLiteDataReader sQLiteDataReader = sqlHelper.RunPrefixedQuery(FlrInfoSql);
        int num2 = 0;
        while (sQLiteDataReader.Read())
        {
            int num3 = Convert.ToInt32(sQLiteDataReader[3].ToString());
            if (num3 != -1)
            {
                num2++;
            }
        }
        num = num2;
        YJKMdlFloor.FloorNum = num;
        YJKMdlFloor.FloorID = new long[num];
        YJKMdlFloor.FLoorNo = new int[num];
        YJKMdlFloor.StdFloorID = new long[num];
        YJKMdlFloor.LevelB = new int[num];
        YJKMdlFloor.Height = new int[num];
        int num4 = 0;
        sQLiteDataReader.Close();
        sQLiteDataReader = sqlHelper.RunPrefixedQuery(FlrInfoSql);
        while (sQLiteDataReader.Read() && num4 < num)
        {
            int num3 = Convert.ToInt32(sQLiteDataReader[3].ToString());
            if (num3 != -1)
            {
                int num5 = 0;
                YJKMdlFloor.FloorID[num4] = Convert.ToInt32(sQLiteDataReader[num5].ToString());
                num5++;
                YJKMdlFloor.FLoorNo[num4] = Convert.ToInt32(sQLiteDataReader[num5].ToString());
                // Skipping by two leaves column 2 unread; StdFloorID comes from column 3, LevelB
                // from column 4 and Height from column 5.
                num5 += 2;
                YJKMdlFloor.StdFloorID[num4] = Convert.ToInt32(sQLiteDataReader[num5].ToString());
                num5++;
                YJKMdlFloor.LevelB[num4] = Convert.ToInt32(sQLiteDataReader[num5].ToString());
                num5++;
                YJKMdlFloor.Height[num4] = Convert.ToInt32(sQLiteDataReader[num5].ToString());
                num4++;
            }
        }
        sQLiteDataReader.Close();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ReadPretblJoint()
    {
        int num = sqlHelper.QueryInt(JointSql);
        SQLiteDataReader sQLiteDataReader = sqlHelper.RunPrefixedQuery(JointSql);
        // NodeNum and the per-node arrays are sized from QueryInt, before the -1 filter on column
        // 2 is counted; they are cut to the nodes actually read below.
        YJKNode.NodeNum = num;
        YJKNode.NodeID = new long[num];
        YJKNode.NodeNo = new int[num];
        YJKNode.StdFlrID = new long[num];
        YJKNode.x = new double[num];
        YJKNode.y = new double[num];
        YJKNode.z_offset = new double[num];
        // There are FloorNum + 1 node levels. Level i is the bottom of model floor i and level i +
        // 1 is its top, so adjacent floors share a level.
        YJKNode.MdlNodeID = new long[YJKMdlFloor.FloorNum + 1][];
        YJKNode.MdlNodeLoc = new Point[YJKMdlFloor.FloorNum + 1][];
        YJKNode.IsAdd = new int[YJKMdlFloor.FloorNum + 1][];
        int num2 = 0;
        int num3 = 0;
        while (sQLiteDataReader.Read())
        {
            int num4 = Convert.ToInt32(sQLiteDataReader[2].ToString());
            if (num4 != -1)
            {
                num3++;
            }
        }
        sQLiteDataReader.Close();
        num = num3;
        sQLiteDataReader = sqlHelper.RunPrefixedQuery(JointSql);
        while (sQLiteDataReader.Read() && num2 < num)
        {
            int num4 = Convert.ToInt32(sQLiteDataReader[2].ToString());
            if (num4 != -1)
            {
                int num5 = 0;
                // When a row fails to convert, num2 is not advanced, so the next good row fills
                // the same slot.
                try
                {
                    YJKNode.NodeID[num2] = Convert.ToInt32(sQLiteDataReader[num5].ToString());
                    num5++;
                    YJKNode.NodeNo[num2] = Convert.ToInt32(sQLiteDataReader[num5].ToString());
                    num5++;
                    YJKNode.StdFlrID[num2] = Convert.ToInt32(sQLiteDataReader[num5].ToString());
                    num5++;
                    YJKNode.x[num2] = Convert.ToDouble(sQLiteDataReader[num5].ToString());
                    num5++;
                    YJKNode.y[num2] = Convert.ToDouble(sQLiteDataReader[num5].ToString());
                    num5++;
                    YJKNode.z_offset[num2] = Convert.ToDouble(sQLiteDataReader[num5].ToString());
                    num2++;
                }
                catch
                {
                }
            }
        }
        sQLiteDataReader.Close();
        YJKNode.NodeNum = num2;
        Array.Resize(ref YJKNode.NodeID, num2);
        Array.Resize(ref YJKNode.NodeNo, num2);
        Array.Resize(ref YJKNode.StdFlrID, num2);
        Array.Resize(ref YJKNode.x, num2);
        Array.Resize(ref YJKNode.y, num2);
        Array.Resize(ref YJKNode.z_offset, num2);
        for (int i = 0; i < YJKMdlFloor.FloorNum; i++)
        {
            string sql = StringTable.DecodeLookup(7120) + YJKMdlFloor.StdFloorID[i];
            sQLiteDataReader.Close();
            sQLiteDataReader = sqlHelper.RunQuery(sql);
            sQLiteDataReader.Read();
            int num4 = Convert.ToInt32(sQLiteDataReader[0].ToString());
            // A floor whose standard floor has no nodes leaves its level arrays null. Consumers of
            // MdlNodeID must handle that.
            if (num4 == 0)
            {
                continue;
            }
            // Only the first floor creates its bottom level; each later floor creates just its top
            // level, because its bottom is the previous floor's top.
            if (i == 0)
            {
                // This line assumes floor 0 is present. If it is skipped as empty, level 0 stays
                // null.
                YJKNode.MdlNodeID[i] = new long[num4];
                YJKNode.MdlNodeLoc[i] = new Point[num4];
                YJKNode.MdlNodeID[i + 1] = new long[num4];
                YJKNode.MdlNodeLoc[i + 1] = new Point[num4];
                YJKNode.IsAdd[i] = new int[num4];
                YJKNode.IsAdd[i + 1] = new int[num4];
                for (int j = 0; j < num4; j++)
                {
                    YJKNode.IsAdd[i][j] = 0;
                    YJKNode.IsAdd[i + 1][j] = 0;
                }
            }
            else
            {
                YJKNode.MdlNodeID[i + 1] = new long[num4];
                YJKNode.MdlNodeLoc[i + 1] = new Point[num4];
                YJKNode.IsAdd[i + 1] = new int[num4];
                for (int j = 0; j < num4; j++)
                {
                    YJKNode.IsAdd[i + 1][j] = 0;
                }
            }
            sql = StringTable.DecodeLookup(7218) + YJKMdlFloor.StdFloorID[i];
            sQLiteDataReader.Close();
            sQLiteDataReader = sqlHelper.RunQuery(sql);
            if (i == 0)
            {
                for (int k = 0; k < num4; k++)
                {
                    try
                    {
                        sQLiteDataReader.Read();
                        // Model node ID is the database node ID times 1000 plus the level; node 57
                        // on level 3 gives 57003. IDs stay distinct only while there are fewer
                        // than 1000 levels.
                        YJKNode.MdlNodeID[i][k] = Convert.ToInt64(sQLiteDataReader[0].ToString()) * 1000 + i;
                        YJKNode.MdlNodeLoc[i][k] = new Point();
                        YJKNode.MdlNodeLoc[i][k].x = Convert.ToDouble(sQLiteDataReader[3].ToString());
                        YJKNode.MdlNodeLoc[i][k].y = Convert.ToDouble(sQLiteDataReader[4].ToString());
                        // The bottom z is the node's z offset plus the floor's base level. The top
                        // z below also adds the floor height.
                        YJKNode.MdlNodeLoc[i][k].z = Convert.ToDouble(sQLiteDataReader[5].ToString()) + (double)YJKMdlFloor.LevelB[i];
                        YJKNode.MdlNodeID[i + 1][k] = Convert.ToInt64(sQLiteDataReader[0].ToString()) * 1000 + i + 1;
                        YJKNode.MdlNodeLoc[i + 1][k] = new Point();
                        YJKNode.MdlNodeLoc[i + 1][k].x = Convert.ToDouble(sQLiteDataReader[3].ToString());
                        YJKNode.MdlNodeLoc[i + 1][k].y = Convert.ToDouble(sQLiteDataReader[4].ToString());
                        YJKNode.MdlNodeLoc[i + 1][k].z = Convert.ToDouble(sQLiteDataReader[5].ToString()) + (double)YJKMdlFloor.LevelB[i] + (double)YJKMdlFloor.Height[i];
                    }
                    catch
                    {
                        // A row that fails conversion is dropped: k is stepped back so the next
                        // row reuses the slot, and the arrays shrink by one. A read past the last
                        // row also fails, and each failure shrinks the arrays until the loop ends.
                        num4--;
                        k--;
                        System.Array.Resize(ref YJKNode.MdlNodeID[i], YJKNode.MdlNodeID[i].Length - 1);
                        System.Array.Resize(ref YJKNode.MdlNodeLoc[i], YJKNode.MdlNodeLoc[i].Length - 1);
                        System.Array.Resize(ref YJKNode.MdlNodeID[i + 1], YJKNode.MdlNodeID[i + 1].Length - 1);
                        System.Array.Resize(ref YJKNode.MdlNodeLoc[i + 1], YJKNode.MdlNodeLoc[i + 1].Length - 1);
                    }
                }
                // The first floor's loop has already filled both levels, so the shared top-level
                // loop below is skipped for it.
                continue;
            }
            for (int l = 0; l < num4; l++)
            {
                try
                {
                    sQLiteDataReader.Read();
                    YJKNode.MdlNodeID[i + 1][l] = Convert.ToInt64(sQLiteDataReader[0].ToString()) * 1000 + i + 1;
                    YJKNode.MdlNodeLoc[i + 1][l] = new Point();
                    YJKNode.MdlNodeLoc[i + 1][l].x = Convert.ToDouble(sQLiteDataReader[3].ToString());
                    YJKNode.MdlNodeLoc[i + 1][l].y = Convert.ToDouble(sQLiteDataReader[4].ToString());
                    YJKNode.MdlNodeLoc[i + 1][l].z = Convert.ToDouble(sQLiteDataReader[5].ToString()) + (double)YJKMdlFloor.LevelB[i] + (double)YJKMdlFloor.Height[i];
                }
                catch
                {
                    // This is the same drop-and-shrink handling as for floor 0, applied only to
                    // the top level.
                    num4--;
                    l--;
                    System.Array.Resize(ref YJKNode.MdlNodeID[i + 1], YJKNode.MdlNodeID[i + 1].Length - 1);
                    System.Array.Resize(ref YJKNode.MdlNodeLoc[i + 1], YJKNode.MdlNodeLoc[i + 1].Length - 1);
                }
            }
        }
        sQLiteDataReader.Close();
        // GetMdlTotalNum runs after all levels are built and resized, so any count it takes
        // reflects dropped rows.
        YJKNode.GetMdlTotalNum();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ReadPretblAxis()
    {
        int num = sqlHelper.QueryInt(AxisSql);
        SQLiteDataReader sQLiteDataReader = sqlHelper.RunPrefixedQuery(AxisSql);
        int num2 = 0;
        while (sQLiteDataReader.Read())
        {
            int num3 = Convert.ToInt32(sQLiteDataReader[2].ToString());
            if (num3 != -1)
            {
                num2++;
            }
        }
        num = num2;
        YJKAxis.AxisNum = num;
        YJKAxis.AxisID = new long[num];
        YJKAxis.AxisNo = new int[num];
        YJKAxis.StdFlrID = new long[num];
        YJKAxis.StartPointID = new long[num];
        YJKAxis.EndPointID = new long[num];
        YJKAxis.IsArc = new int[num];
        int num4 = 0;
        sQLiteDataReader.Close();
        sQLiteDataReader = sqlHelper.RunPrefixedQuery(AxisSql);
        while (sQLiteDataReader.Read() && num4 < num)
        {
            int num3 = Convert.ToInt32(sQLiteDataReader[2].ToString());
            if (num3 != -1)
            {
                int num5 = 0;
                YJKAxis.AxisID[num4] = Convert.ToInt32(sQLiteDataReader[num5].ToString());
                num5++;
                YJKAxis.AxisNo[num4] = Convert.ToInt32(sQLiteDataReader[num5].ToString());
                num5++;
                YJKAxis.StdFlrID[num4] = Convert.ToInt32(sQLiteDataReader[num5].ToString());
                num5++;
                YJKAxis.StartPointID[num4] = Convert.ToInt32(sQLiteDataReader[num5].ToString());
                num5++;
                YJKAxis.EndPointID[num4] = Convert.ToInt32(sQLiteDataReader[num5].ToString());
                // A negative start point ID marks the axis as an arc (IsArc = 1); otherwise IsArc
                // is -1, never 0.
                if (YJKAxis.StartPointID[num4] < 0)
                {
                    YJKAxis.IsArc[num4] = 1;
                }
                else
                {
                    YJKAxis.IsArc[num4] = -1;
                }
                num4++;
            }
        }
        sQLiteDataReader.Close();
    }
}
