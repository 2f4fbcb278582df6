/*
 * Runs ReadYJK's post-processing steps on hand-built one-floor models: filling flagged beams from
 * their neighbours in GetPair, matching analysis beams to model beams, removing columns that share
 * a top, setting default slab thickness and turning upside-down columns. Helpers build the rows
 * these steps read, and private steps are reached through reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xunit;

namespace TORLAREL.Tests
{
    public class PostProcessingTests
    {
        // Per-member result rows of a beam, each with nine stations.
        static bool IsStationResult(System.Reflection.FieldInfo f)
        {
            // Picking fields by type means that every double[][][] field except the ratio ones
            // gets filled and checked, including any added later.
            return f.FieldType == typeof(double[][][]) && !f.Name.Contains("Ratio");
        }

        // One floor of beams, each given by its end nodes and points, its index (-1 flags it to be
        // filled from its neighbours) and its value at each of the nine stations; every station
        // result array gets the same values. Columns stand under the given top nodes.
        static ReadYJK BeamsOnOneFloor(long[] columnTops, params (long from, long to, Point a, Point b, int index, Func<int, double> station)[] beams)
        {
            var r = new ReadYJK(Environment.CurrentDirectory);
            var b = r.YJKBeam;
            // Beam IDs are 10, 11 and so on; nodes and points come from the tuples, and
            // GetMdlBeamLength fills lengths and vectors from the points before GetPair runs.
            b.MdlBeamID = new[] { beams.Select((x, k) => 10L + k).ToArray() };
            b.ToProMdlIDIndex = new[] { beams.Select(x => x.index).ToArray() };
            b.MdlBeamStartID = new[] { beams.Select(x => x.from).ToArray() };
            b.MdlBeamEndID = new[] { beams.Select(x => x.to).ToArray() };
            b.MdlBeamStartLoc = new[] { beams.Select(x => x.a).ToArray() };
            b.MdlBeamEndLoc = new[] { beams.Select(x => x.b).ToArray() };
            b.GetMdlBeamLength();
            b.MdlMaterailType = new[] { new int[beams.Length] };
            b.MdlBeamMaxAsm = new[] { new double[beams.Length] };
            // Each station array holds station(0) to station(8), and every chosen field gets the
            // same rows.
            foreach (var f in typeof(Beam).GetFields().Where(IsStationResult))
                f.SetValue(b, new[] { beams.Select(x => Enumerable.Range(0, 9).Select(x.station).ToArray()).ToArray() });
            // Column IDs double as top node IDs, so a beam node equal to one of them stands on a
            // column.
            r.YJKColumn.MdlColumnID = new[] { columnTops };
            r.YJKColumn.MdlTopNodeID = new[] { columnTops };
            // Walls and braces get one floor with a null row.
            r.YJKWall.MdlWallID = new long[1][];
            r.YJKBrace.MdlBraceID = new long[1][];
            return r;
        }

        static void AssertStations(Beam b, int j, params double[] expected)
        {
            // Rounding to 9 places absorbs floating-point error in the computed values.
            foreach (var f in typeof(Beam).GetFields().Where(IsStationResult))
                Assert.Equal(expected, ((double[][][])f.GetValue(b))[0][j].Select(v => Math.Round(v, 9)));
        }

        [Fact]
        public void GetPairFillsAFlaggedBeamFromItsCollinearNeighbourOnce()
        {
            // Beam 0 runs from a column top (node 1) to node 2, where beam 1 goes on in line;
            // beam 2 has no support and no neighbour. Beams 0 and 2 are flagged.
            var r = BeamsOnOneFloor(new long[] { 1 },
                (1, 2, new Point(0, 0, 0), new Point(3000, 0, 0), -1, s => 0),
                (2, 3, new Point(3000, 0, 0), new Point(6000, 0, 0), 0, s => 100),
                (4, 5, new Point(0, 5000, 0), new Point(3000, 5000, 0), -1, s => 0));
            var b = r.YJKBeam;
            // Beam 0 should copy beam 1's material 6 and MaxAsm 8.5; beam 1's station 0, at the
            // shared node 2, reads 100.
            b.MdlMaterailType[0][1] = 6;
            b.MdlBeamMaxAsm[0][1] = 8.5;

            r.GetPair();

            // Both flagged beams, 0 and 2, are listed for deletion, and each index becomes -100,
            // though only beam 0 had a neighbour.
            Assert.Equal(new long[] { 0, 2 }, b.MdlDeleteID[0]);
            Assert.Equal(new[] { -100, 0, -100 }, b.ToProMdlIDIndex[0]);
            Assert.Equal(6, b.MdlMaterailType[0][0]);
            Assert.Equal(8.5, b.MdlBeamMaxAsm[0][0]);
            // Beam 0 takes 1.1 times the neighbour's 100 at the shared node, at every station; the
            // isolated beam 2 keeps its zeros.
            AssertStations(b, 0, Enumerable.Repeat(110.0, 9).ToArray());
            AssertStations(b, 1, Enumerable.Repeat(100.0, 9).ToArray());
            AssertStations(b, 2, new double[9]);
        }

        [Fact]
        public void GetPairTakesEachNeighbourValueAtTheNodeItShares()
        {
            var r = BeamsOnOneFloor(new long[] { 12, 42 },
                // Beams 0 and 8 stand on a column at their end; beam 1 ends at the start of beam 0,
                // and beam 9 starts at the start of beam 8.
                (11, 12, new Point(3000, 0, 0), new Point(6000, 0, 0), -1, s => 0),
                (10, 11, new Point(0, 0, 0), new Point(3000, 0, 0), 0, s => 10 * s),
                // Beam 2 is free at both nodes: beam 3 ends at its start, beam 4 starts at its end.
                (21, 22, new Point(3000, 9000, 0), new Point(6000, 9000, 0), -1, s => 0),
                (20, 21, new Point(0, 9000, 0), new Point(3000, 9000, 0), 0, s => 10 * s),
                (22, 23, new Point(6000, 9000, 0), new Point(9000, 9000, 0), 0, s => 100 + s),
                // Beam 5 is free, and only the beam at its start (6) is in line with it.
                (31, 32, new Point(3000, 20000, 0), new Point(6000, 20000, 0), -1, s => 7),
                (30, 31, new Point(0, 20000, 0), new Point(3000, 20000, 0), 0, s => 10 * s),
                (32, 33, new Point(6000, 20000, 0), new Point(6000, 23000, 0), 0, s => 10 * s),
                (41, 42, new Point(3000, 30000, 0), new Point(6000, 30000, 0), -1, s => 0),
                (41, 40, new Point(3000, 30000, 0), new Point(0, 30000, 0), 0, s => 10 * s + 5));

            r.GetPair();

            // Beam 1 ends at node 11, so its last station, 80, is used: 80 times 1.1 gives 88.
            // Beam 8 likewise takes beam 9's station 0 value of 5 as 5.5.
            AssertStations(r.YJKBeam, 0, Enumerable.Repeat(88.0, 9).ToArray());
            // Beam 2 is free at both nodes: it takes 80 from beam 3 at station 0 and 100 from beam
            // 4 at station 8, with 90 between, and no 1.1 factor.
            AssertStations(r.YJKBeam, 2, 80, 90, 90, 90, 90, 90, 90, 90, 100);
            // Beam 5 has an in-line neighbour at only one node, because beam 7 turns square; it
            // keeps its own 7s yet is still marked -100.
            AssertStations(r.YJKBeam, 5, Enumerable.Repeat(7.0, 9).ToArray());
            AssertStations(r.YJKBeam, 8, Enumerable.Repeat(5.5, 9).ToArray());
            Assert.Equal(-100, r.YJKBeam.ToProMdlIDIndex[0][5]);
        }

        [Fact]
        public void AnAnalysisBeamMatchedOnlyWithTheWiderToleranceTakesTheModelBeamsSectionAndRise()
        {
            var r = new ReadYJK(Environment.CurrentDirectory);
            r.YJKMdlFloor.StdFloorID = new long[] { 1 };
            r.YJKStdFloor.FloorID = new long[] { 1 };
            r.YJKStdFloor.SingleStdFloor = new[] { new SingleStandFloor() };
            // The model beam lies 300 above the analysis beam, beyond the first pass's 200.
            r.BeamCalArr = new[] { new List<BeamCal> { new BeamCal { StP = new Point(0, 0, 3000), EndP = new Point(6000, 0, 3000) } } };
            r.YJKBeam.MdlBeamID = new[] { new long[] { 1 } };
            r.YJKBeam.MdlBeamStartLoc = new[] { new[] { new Point(0, 0, 3300) } };
            r.YJKBeam.MdlBeamEndLoc = new[] { new[] { new Point(6000, 0, 3300) } };
            r.YJKBeam.MdlBeamTypeID = new[] { new long[] { 5 } };
            r.YJKBeam.MdlRise = new[] { new[] { 120.0 } };
            r.YJKBeamType.BeamTypeID = new long[] { 5 };
            r.YJKBeamType.BeamSectPara = new[] { new SectPara { B = 300, H = 600 } };
            r.YJKBeamType.SIMIndex = new[] { 3 };

            typeof(ReadYJK).GetMethod("MatchBeamSegments", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(r, null);

            var cal = r.BeamCalArr[0][0];
            // The section comes through MdlBeamTypeID 5, which matches BeamTypeID[0], so B, H and
            // SIM index 3 are that type's; the rise is the model beam's 120, and the start moves
            // up to its 3300.
            Assert.Equal((300, 600, 3, 120.0), (cal.Beam_B, cal.Beam_H, cal.BeamSectType, cal.MdlRise));
            Assert.Equal(3300, cal.StP.z);
        }

        // One floor of n columns, every per-column row allocated.
        static Column ColumnsOnOneFloor(int n)
        {
            var c = new Column();
            // Every jagged field gets one floor holding an array of n; for a deeper field such as
            // MdlIfregionSee, that is n null rows, which the test must fill.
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
            // Columns 0 and 1 have tops about 14 apart at the same level and count as one: the
            // first is kept, and column 2 moves to slot 1.
            c.MdlTopLoc[0] = new[] { new Point(0, 0, 3000), new Point(10, 10, 3000), new Point(5000, 0, 3000) };
            c.MdlCapTypeID[0] = new[] { -1, -1, 4 };
            c.MdlIfregionSee[0] = new[] { new int[4], new int[4], new[] { 1, 1, 0, 0 } };

            r.UpdateColSeg();

            // The rows checked shrink with the IDs, so cap type, region row and node row stay
            // matched to column 3000.
            Assert.Equal(new long[] { 1000, 3000 }, c.MdlColumnID[0]);
            Assert.Equal(2, c.ColumnNum);
            Assert.Equal(5000, c.MdlTopLoc[0][1].x);
            Assert.Equal(new[] { -1, 4 }, c.MdlCapTypeID[0]);
            Assert.Equal(new[] { 1, 1, 0, 0 }, c.MdlIfregionSee[0][1]);
            Assert.Equal(2, c.MdlIfregionSee[0].Length);
            Assert.Equal(2, c.ProMdlColumnNodeID[0].Length);
        }

        [Fact]
        public void ADefaultThicknessSlabTakesItsStandardFloorsThickness()
        {
            var r = new ReadYJK(Environment.CurrentDirectory);
            r.YJKPlate.PlateNum = 3;
            // Plates holding 999 take standard floor 5's thickness of 100; the 120 plate keeps its
            // own.
            r.YJKPlate.Thickness = new[] { 120, 999, 999 };
            r.YJKPlate.StdFlrID = new long[] { 5, 5, 5 };
            r.YJKStdFloor.FloorNum = 1;
            r.YJKStdFloor.FloorID = new long[] { 5 };
            r.YJKStdFloor.SingleStdFloor = new[] { new SingleStandFloor { FloorThick = 100 } };

            r.GetDefaultThick();

            Assert.Equal(new[] { 120, 100, 100 }, r.YJKPlate.Thickness);
        }

        [Fact]
        public void ModifyColumnJointTurnsAColumnWhoseTopLiesBelowItsBottom()
        {
            var r = new ReadYJK(Environment.CurrentDirectory);
            var c = r.YJKColumn = ColumnsOnOneFloor(2);
            // Column 0's top lies at 0, below its bottom at 3000, so its locations and node IDs
            // are swapped; column 1 is already upright and stays as it is.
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
