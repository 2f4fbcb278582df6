/*
 * Builds a slab-results SQLite database inside a temporary model folder, reads it for the floor
 * whose top is at 3000, and checks where each value lands in the model: support areas and ends,
 * plate rebar angle and areas, and the rebar marks. A second test calls the private floor report
 * writer through reflection for an elevation that matches no floor and checks that the earlier
 * report survives.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using Xunit;

namespace TORLAREL.Tests
{
    public class PlateCalTests
    {
        // One model floor, number 1, from 0 to 3000; its beam 57 and wall 58 carry slab supports,
        // and its plate 9 has mid-span results.
        static ReadYJK ModelWithSlabResults(string folder)
        {
            var r = new ReadYJK(folder);
            r.YJKMdlFloor.FloorNum = 1;
            r.YJKMdlFloor.FLoorNo = new[] { 1 };
            r.YJKMdlFloor.LevelB = new[] { 0 };
            r.YJKMdlFloor.Height = new[] { 3000 };
            r.YJKBeam.MdlBeamID = new[] { new long[] { 57000 } };
            r.YJKBeam.MdlBeamStartLoc = new[] { new[] { new Point(0, 0, 3000) } };
            r.YJKBeam.MdlBeamEndLoc = new[] { new[] { new Point(6000, 0, 3000) } };
            r.YJKWall.MdlWallID = new[] { new long[] { 58000 } };
            r.YJKWall.MdlWallStartLoc = new[] { new[] { new Point(0, 4000, 3000) } };
            r.YJKWall.MdlWallEndLoc = new[] { new[] { new Point(6000, 4000, 3000) } };
            // Database rows use IDs 57, 58 and 9; the assertions show them landing on the members
            // 57000, 58000 and 9000 here.
            r.YJKPlate.MdlPlateID = new[] { new long[] { 8000, 9000 } };
            // Rebar rows start at zero for both plates, so plate 8000, which has no row, is
            // expected to stay 0.
            r.YJKPlate.MdlRebarAngle = new[] { new double[2] };
            r.YJKPlate.MdlRebarX = new[] { new int[2] };
            r.YJKPlate.MdlRebarY = new[] { new int[2] };
            return r;
        }

        static void BuildSlabDatabase(string folder)
        {
            using (var c = new SQLiteConnection("Data Source=" + folder + "\\YJK-jd-Model.yjkhide"))
            {
                c.Open();
                // The filler columns fix positions: LeftArea, RightArea and NLc sit at 16 to 18 in
                // DiaoDurRatio, and in LXD Angle sits at 15, with AsX, AsY and NLc at 31 to 33.
                string ratio = "ID, Member";
                for (int i = 2; i < 16; i++) ratio += ", c" + i;
                string lxd = "ID";
                for (int i = 1; i < 15; i++) lxd += ", c" + i;
                lxd += ", Angle";
                for (int i = 16; i < 31; i++) lxd += ", c" + i;
                Run(c, "CREATE TABLE DiaoDurRatio (" + ratio + ", LeftArea, RightArea, NLc)");
                Run(c, "CREATE TABLE LXD (" + lxd + ", AsX, AsY, NLc)");
                Run(c, "CREATE TABLE BZJSCS (Flag, Value)");
                // The third row repeats member 57 with NLc 2 and values of 999; the test expects
                // 310 and 420, so only the NLc 1 row is used.
                Run(c, "INSERT INTO DiaoDurRatio (ID, Member, LeftArea, RightArea, NLc) VALUES (57, 57, 310, 420, 1), (58, 58, 250, 260, 1), (57, 57, 999, 999, 2)");
                // Plate 7 has no model plate, so its row should change nothing.
                Run(c, "INSERT INTO LXD (ID, Angle, AsX, AsY, NLc) VALUES (9, 270, 335, 251, 1), (7, 30, 1, 1, 1)");
                Run(c, "INSERT INTO BZJSCS (Flag, Value) VALUES (2, 120), (12, 1)");
            }
        }

        static void Run(SQLiteConnection c, string sql)
        {
            using (var cmd = new SQLiteCommand(sql, c)) cmd.ExecuteNonQuery();
        }

        [Fact]
        public void SlabResultsOfALevelAreReadIntoTheModel()
        {
            string folder = Path.Combine(Path.GetTempPath(), "torlarel-slab-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            BuildSlabDatabase(folder);
            var r = ModelWithSlabResults(folder);

            // 3000 is the floor's top: LevelB 0 plus Height 3000.
            Assert.True(r._ReadYJKPlateCal(3000));
            string[] mark = r.GetPlateRebarMark(3000);
            r.CloseDBconnecting();

            var s = r.YJKPlateSupport;
            Assert.Equal(new long[] { 57000, 58000 }, s.MdlSupportID[0]);
            Assert.Equal(new[] { 310, 250 }, s.LeftArea[0]);
            Assert.Equal(new[] { 420, 260 }, s.RightArea[0]);
            Assert.Equal(6000, s.EndLoc[0][0].x);
            Assert.Equal(4000, s.StartLoc[0][1].y);
            Assert.Equal(new[] { 1, 2 }, s.SIMIndex[0]);
            // Plate 9's angle of 270 is expected back as -90, which is 270 less 360.
            Assert.Equal(new[] { 0, -90.0 }, r.YJKPlate.MdlRebarAngle[0]);
            Assert.Equal(new[] { 0, 335 }, r.YJKPlate.MdlRebarX[0]);
            Assert.Equal(new[] { 0, 251 }, r.YJKPlate.MdlRebarY[0]);
            // The BZJSCS value for flag 2 is expected as mark[1], and flag 12 with value 1 as the
            // text in mark[0].
            Assert.Equal("120", mark[1]);
            Assert.Equal("双层", mark[0]);
        }

        [Fact]
        public void AFloorReportForAnElevationOfNoFloorLeavesTheFileAlone()
        {
            string folder = Path.Combine(Path.GetTempPath(), "torlarel-slab-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string report = Path.Combine(folder, "report.txt");
            File.WriteAllText(report, "earlier report");
            var r = ModelWithSlabResults(folder);

            // The floor top is 3000; 3040 matches the support reader's tolerance of 51 but no floor here.
            var write = typeof(ReadYJK).GetMethod("WriteFloorPlateReport", BindingFlags.NonPublic | BindingFlags.Instance);
            // Reflection wraps whatever the method throws in TargetInvocationException, so this
            // checks only that it throws, and then that the file was not touched.
            Assert.Throws<TargetInvocationException>(() => write.Invoke(r, new object[] { report, 3040 }));
            Assert.Equal("earlier report", File.ReadAllText(report));
        }
    }
}
