/*
 * Checks the model's rule-based helpers one at a time on hand-built inputs, with no files: section
 * strings parsed by kind, rebar strengths looked up from grade codes, node numbering across
 * levels, beam length and direction, and plane geometry on points and lines. The node tests call
 * GetMdlTotalNum, GetSIMIndex and GetShowIndex in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace TORLAREL.Tests
{
    public class EntityRulesTests
    {
        [Fact]
        public void SectionsAreParsedByKind()
        {
            // Each section string starts with its kind; for kind 1 the next two fields come back
            // as B 300 and H 600.
            var beam = new BeamType { BeamTypeNum = 1, BeamTypeKind = new[] { 1 }, BeamTypePara = new[] { "1,300,600" } };
            // Kind 99 is not one the parser maps, and the assertion below expects its Type to be
            // -1.
            var column = new ColumnType { ColumnTypeID = new long[] { 1, 2 }, ColumnTypeKind = new[] { 3, 99 }, ColumnTypePara = new[] { "3,500", "99,1" } };
            // Brace kind 28 comes back as Type 11, and its -70 field as D 70, so the sign is
            // dropped.
            var brace = new BraceType { BraceTypeNum = 1, BraceTypeKind = new[] { 28 }, BraceTypePara = new[] { "28,100,200,-70,9" } };

            beam.GetSectPara();
            column.GetSectPara();
            brace.GetSectPara();

            var rect = beam.BeamSectPara[0];
            Assert.Equal((1, 300, 600), (rect.Type, rect.B, rect.H));
            Assert.Equal((3, 500), (column.ColumnSectPara[0].Type, column.ColumnSectPara[0].D));
            Assert.Equal(-1, column.ColumnSectPara[1].Type);
            var channel = brace.BraceSectPara[0];
            Assert.Equal((11, 100, 200, 70, 9), (channel.Type, channel.B, channel.H, channel.D, channel.F));
        }

        [Fact]
        public void RebarStrengthsFollowTheirGradeCodes()
        {
            // The expected strengths below pin each code to its value: 2 gives 300, 81104 gives
            // 360 and 0 gives 210, while 81100 and 7 both give 0.
            var info = new ProjectInfo { BeamLongRebarType = 2, ColumnLongRebarType = 81104, WallRebarType = 81100, BeamStirrupRebarType = 0, ColumnStirrupRebarType = 7 };

            info.GetStrength();

            Assert.Equal(300, info.BeamLongRebarStrength);
            Assert.Equal(360, info.ColumnLongRebarStrength);
            Assert.Equal(0, info.WallRebarStrength);
            Assert.Equal(210, info.BeamStirrupRebarStrength);
            Assert.Equal(0, info.ColumnStirrupRebarStrength);
        }

        [Fact]
        public void NodesAreNumberedLevelByLevelThenInTheOrderTheyWereAdded()
        {
            // Two levels of two nodes each; numbers run from 1, level by level, so level 1 holds 3
            // and 4.
            var n = new Node { MdlNodeID = new[] { new long[] { 1000, 2000 }, new long[] { 1001, 2001 } } };
            n.GetMdlTotalNum();
            n.GetSIMIndex();
            Assert.Equal(4, n.MdlTotalNum);
            Assert.Equal(new[] { 3, 4 }, n.SIMIndex[1]);

            // Nodes added later take the next number after the total, as the column reader adds them.
            n.SIMIndex[1] = n.SIMIndex[1].Concat(new[] { ++n.MdlTotalNum }).ToArray();
            n.SIMIndex[0] = n.SIMIndex[0].Concat(new[] { ++n.MdlTotalNum }).ToArray();
            // ShowIndex lists level and position in order of number, not of level: number 5 is
            // level 1 position 2 and number 6 is level 0 position 2, so that pair comes last.
            n.GetShowIndex();

            Assert.Equal(new[] { "0,0", "0,1", "1,0", "1,1", "1,2", "0,2" }, n.ShowIndex.Select(s => s[0] + "," + s[1]));
            Assert.Equal(6, n.MdlTotalNum);
        }

        [Fact]
        public void LevelsWithoutNodesAreLeftOutOfTheNumbering()
        {
            // The null level gets no numbers, and each ShowIndex entry carries level, position and
            // number: the node at level 2 gets 2, right after level 0's 1.
            var n = new Node { MdlNodeID = new[] { new long[] { 1000 }, null, new long[] { 1002 } } };
            n.GetMdlTotalNum();
            n.GetSIMIndex();
            n.GetShowIndex();
            Assert.Equal(new[] { "0,0,1", "2,0,2" }, n.ShowIndex.Select(s => string.Join(",", s)));
        }

        [Fact]
        public void BeamLengthsRunFromStartToEndAndSkipEmptyFloors()
        {
            // The beam runs 3000 by 4000, so its length is 5000, and its direction vector keeps
            // the raw 4000 rather than a unit value.
            var b = new Beam
            {
                MdlBeamID = new[] { new long[] { 1 }, null },
                MdlBeamStartLoc = new[] { new[] { new Point(0, 0, 0) }, null },
                MdlBeamEndLoc = new[] { new[] { new Point(3000, 4000, 0) }, null },
            };

            b.GetMdlBeamLength();

            Assert.Equal(5000, b.MdlBeamLength[0][0]);
            Assert.Equal(4000, b.MdlBeamVec[0][0].y);
            // A floor with no beams keeps a null row, not an empty one.
            Assert.Null(b.MdlBeamLength[1]);
        }

        [Fact]
        public void PointsAreLocatedAgainstRegionsAndLines()
        {
            var square = new[] { new Point(0, 0, 0), new Point(1000, 0, 0), new Point(1000, 1000, 0), new Point(0, 1000, 0) };
            Assert.True(PlateLine.IsPointInPolygon(square, new Point(500, 500, 0)));
            Assert.False(PlateLine.IsPointInPolygon(square, new Point(1500, 500, 0)));

            var line = new PlateLine(new Point(0, 0, 0), new Point(1000, 0, 0));
            // A point on the line is 0 away; (500, 300) lies 300 off it, measured square to the
            // line.
            Assert.Equal(0, PlateLine.GetDisToLine(line, new Point(400, 0, 0)), 6);
            Assert.Equal(300, PlateLine.GetDisToLine(line, new Point(500, 300, 0)), 6);
            // LocRelation gives 0 for a point between the ends and -1 for one on the extension
            // past the end.
            Assert.Equal(0, PlateLine.LocRelation(line, new Point(500, 0, 0)));
            Assert.Equal(-1, PlateLine.LocRelation(line, new Point(1500, 0, 0)));
            Assert.Equal("N(1,2,3)", "N" + new Point(1, 2, 3));

            // Vectors shorter than 1 keep their angle.
            Assert.Equal(1.0, new Point(0.3, 0.4, 0) * new Point(0.3, 0.4, 0), 9);
            // The raw dot product of (0.3, 0.4) with itself is 0.25, yet the * above gives 1, so
            // it compares directions only; the two vectors here are square to each other.
            Assert.False(Point.IsParallel(new Point(0.3, 0.4, 0), new Point(-0.4, 0.3, 0)));
        }

        [Fact]
        public void LinesMeetAndBoundWithoutMovingTheirPoints()
        {
            var beam = new PlateLine(new Point(0, 0, 0), new Point(1000, 0, 0));
            // A 401 x 401 column at the beam's start, turned 30 degrees: the beam leaves it 200.5 /
            // cos 30 = 231.5 from the start, a length written as 231.
            Assert.Equal(231, PlateLine.GetCurLength(beam, new Point(0, 0, 0), 401, 401, Math.PI / 6));

            // pl2 starts nearest pl1, so its start is projected onto pl1.
            var pl2 = new PlateLine(new Point(300, 50, 3000), new Point(900, 500, 3000));
            var joint = PlateLine.GetVertJoint(beam, pl2);
            Assert.Equal((300.0, 0.0), (joint.x, joint.y));
            Assert.Equal(3000, pl2.StartPoint.z);

            // upper crosses the beam's end square to it at x 1000; after JointLine and
            // GetTwoLineDis, both its ends still sit at 3000.
            var upper = new PlateLine(new Point(1000, -500, 3000), new Point(1000, 500, 3000));
            PlateLine.JointLine(ref beam, ref upper);
            PlateLine.GetTwoLineDis(beam, upper);
            Assert.Equal(new[] { 3000.0, 3000.0 }, new[] { upper.StartPoint.z, upper.EndP.z });

            // Without a level the rectangle lies at the lines' own level.
            var rect = PlateLine.GetRectOutLine(new[] { new PlateLine(new Point(0, 0, 3000), new Point(10, 10, 3000)) });
            Assert.All(rect, l => Assert.Equal(3000, l.StartPoint.z));
        }
    }
}
