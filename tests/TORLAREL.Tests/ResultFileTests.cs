using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace TORLAREL.Tests
{
    public class ResultFileTests
    {
        // A model folder whose first floor's result file holds the given text.
        static ReadYJK ModelWithResultFile(string text)
        {
            string folder = Path.Combine(Path.GetTempPath(), "torlarel-result-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "result1.out"), text);
            var r = new ReadYJK(folder);
            r.YJKMdlFloor.FloorNum = 1;
            return r;
        }

        [Fact]
        public void WallStrengthsAndRatiosAreReadFromTheFloorResultFile()
        {
            // Wall 101-102 has a full block; the file ends inside the block of wall 103-104.
            var r = ModelWithResultFile("Wall No.=1=W:J101:J102\nFy_h=360 Fy_=400 Fy_v, 暗=435\n#Ratio_Vc=0.25\n#Ratio_w=0.3\n\nWall No.=2=W:J103:J104\nFy_h=300");
            var w = r.YJKWholeWall;
            w.ProStartID = new[] { new long[] { 101 } };
            w.ProEndID = new[] { new long[] { 102 } };
            w.MdlVertRebarRatio = new[] { new double[1] };
            w.MdlHoriRebarRatio = new[] { new double[1] };
            w.MdlHoriRebarStrength = new[] { new int[1] };
            w.MdlBoundaryEleRebarStrength = new[] { new int[1] };
            w.MdlVertRebarStrength = new[] { new int[1] };

            r.ReadWholeWallRsh();

            Assert.Equal((0.25, 0.3), (w.MdlVertRebarRatio[0][0], w.MdlHoriRebarRatio[0][0]));
            Assert.Equal((360, 400, 435), (w.MdlHoriRebarStrength[0][0], w.MdlBoundaryEleRebarStrength[0][0], w.MdlVertRebarStrength[0][0]));
        }

        [Fact]
        public void ColumnGradesAndShearReachTheBraceEntriesAppendedLast()
        {
            // The floor has six column entries; the last two are appended entries at nodes 7,
            // linked to no slot, and 101, linked to column slot 2. The file ends inside the block
            // of node 102.
            var r = ModelWithResultFile("Column No.=1=C=7\nVw=99\n\nColumn No.=2=C=101\nChecking 2\nVw=150\n\nColumn No.=3=C=102\nChecking 3");
            var c = r.YJKColumn;
            c.MdlColumnID = new[] { new long[6] };
            c.MdlBraceNum = new[] { 2 };
            c.ProMdlColumnNodeID = new[] { new[] { 0, 0, 0, 0, 7, 101 } };
            c.ProMdlColumnIndex = new[] { new[] { -1, -1, -1, -1, -1, 2 } };
            c.MdlAsv0 = new[] { new int[6] };
            c.MdlSeismisGrade = new[] { new int[6] };

            typeof(ReadYJK).GetMethod("ReadColumnSeismicGrades", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(r, null);

            Assert.Equal(new[] { 0, 0, 150, 0, 0, 0 }, c.MdlAsv0[0]);
            Assert.Equal(new[] { 0, 0, 2, 0, 0, 0 }, c.MdlSeismisGrade[0]);
        }
    }
}
