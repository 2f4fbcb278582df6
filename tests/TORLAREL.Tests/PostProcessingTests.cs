using System;
using System.Linq;
using Xunit;

namespace TORLAREL.Tests
{
    public class PostProcessingTests
    {
        // Per-member result rows of a beam, each with nine stations.
        static bool IsStationResult(System.Reflection.FieldInfo f)
        {
            return f.FieldType == typeof(double[][][]) && !f.Name.Contains("Ratio");
        }

        [Fact]
        public void GetPairFillsAFlaggedBeamFromItsCollinearNeighbourOnce()
        {
            var r = new ReadYJK(Environment.CurrentDirectory);
            var b = r.YJKBeam;
            // Beam 0 runs from a column top (node 1) to node 2, where beam 1 goes on in line;
            // beam 2 has no support and no neighbour. Beams 0 and 2 are flagged.
            b.MdlBeamID = new[] { new long[] { 10, 11, 12 } };
            b.ToProMdlIDIndex = new[] { new[] { -1, 0, -1 } };
            b.MdlBeamStartID = new[] { new long[] { 1, 2, 4 } };
            b.MdlBeamEndID = new[] { new long[] { 2, 3, 5 } };
            b.MdlBeamStartLoc = new[] { new[] { new Point(0, 0, 0), new Point(3000, 0, 0), new Point(0, 5000, 0) } };
            b.MdlBeamEndLoc = new[] { new[] { new Point(3000, 0, 0), new Point(6000, 0, 0), new Point(3000, 5000, 0) } };
            b.GetMdlBeamLength();
            b.MdlMaterailType = new[] { new[] { 0, 6, 0 } };
            b.MdlBeamMaxAsm = new[] { new[] { 0.0, 8.5, 0.0 } };
            foreach (var f in typeof(Beam).GetFields().Where(IsStationResult))
                f.SetValue(b, new[] { new[] { new double[9], Enumerable.Repeat(100.0, 9).ToArray(), new double[9] } });
            r.YJKColumn.MdlColumnID = new[] { new long[] { 7 } };
            r.YJKColumn.MdlTopNodeID = new[] { new long[] { 1 } };
            r.YJKWall.MdlWallID = new long[1][];
            r.YJKBrace.MdlBraceID = new long[1][];

            r.GetPair();

            Assert.Equal(new long[] { 0, 2 }, b.MdlDeleteID[0]);
            Assert.Equal(new[] { -100, 0, -100 }, b.ToProMdlIDIndex[0]);
            Assert.Equal(6, b.MdlMaterailType[0][0]);
            Assert.Equal(8.5, b.MdlBeamMaxAsm[0][0]);
            foreach (var f in typeof(Beam).GetFields().Where(IsStationResult))
            {
                var rows = (double[][][])f.GetValue(b);
                Assert.All(rows[0][0], v => Assert.Equal(110.0, v, 9));
                Assert.All(rows[0][1], v => Assert.Equal(100.0, v));
                Assert.All(rows[0][2], v => Assert.Equal(0.0, v));
            }
        }

        // One floor of n columns, every per-column row allocated.
        static Column ColumnsOnOneFloor(int n)
        {
            var c = new Column();
            foreach (var f in typeof(Column).GetFields().Where(f => f.FieldType.IsArray && f.FieldType.GetElementType().IsArray))
            {
                var rows = Array.CreateInstance(f.FieldType.GetElementType(), 1);
                rows.SetValue(Array.CreateInstance(f.FieldType.GetElementType().GetElementType(), n), 0);
                f.SetValue(c, rows);
            }
            c.ColumnNum = n;
            return c;
        }

        [Fact]
        public void UpdateColSegRemovesAColumnAtTheSameTopAndKeepsLaterCapsInStep()
        {
            var r = new ReadYJK(Environment.CurrentDirectory);
            var c = r.YJKColumn = ColumnsOnOneFloor(3);
            c.MdlColumnID[0] = new long[] { 1000, 2000, 3000 };
            c.MdlTopLoc[0] = new[] { new Point(0, 0, 3000), new Point(10, 10, 3000), new Point(5000, 0, 3000) };
            c.MdlCapTypeID[0] = new[] { -1, -1, 4 };
            c.MdlIfregionSee[0] = new[] { new int[4], new int[4], new[] { 1, 1, 0, 0 } };

            r.UpdateColSeg();

            Assert.Equal(new long[] { 1000, 3000 }, c.MdlColumnID[0]);
            Assert.Equal(2, c.ColumnNum);
            Assert.Equal(5000, c.MdlTopLoc[0][1].x);
            Assert.Equal(new[] { -1, 4 }, c.MdlCapTypeID[0]);
            Assert.Equal(new[] { 1, 1, 0, 0 }, c.MdlIfregionSee[0][1]);
            Assert.Equal(2, c.MdlIfregionSee[0].Length);
        }

        [Fact]
        public void ModifyColumnJointTurnsAColumnWhoseTopLiesBelowItsBottom()
        {
            var r = new ReadYJK(Environment.CurrentDirectory);
            var c = r.YJKColumn = ColumnsOnOneFloor(2);
            c.MdlTopLoc[0] = new[] { new Point(0, 0, 0), new Point(5, 0, 3000) };
            c.MdlBottomLoc[0] = new[] { new Point(0, 0, 3000), new Point(5, 0, 0) };
            c.MdlTopNodeID[0] = new long[] { 11, 21 };
            c.MdlBottomNodeID[0] = new long[] { 12, 22 };

            r.ModifyColumnJoint();

            Assert.Equal(new[] { 3000.0, 3000.0 }, c.MdlTopLoc[0].Select(p => p.z));
            Assert.Equal(new[] { 0.0, 0.0 }, c.MdlBottomLoc[0].Select(p => p.z));
            Assert.Equal(new long[] { 12, 21 }, c.MdlTopNodeID[0]);
            Assert.Equal(new long[] { 11, 22 }, c.MdlBottomNodeID[0]);
        }
    }
}
