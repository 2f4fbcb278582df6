/*
 * Provides plane geometry for line segments whose endpoints carry a z value; most methods flatten
 * copies to z = 0 or align z before comparing. GetIntersection is the base step: it intersects two
 * infinite lines case by case, using slopes and intercepts. The distance, projection and side
 * tests build on it by intersecting a line with a second line through the point along
 * Point.GetVertVector. Segment tests, endpoint snapping, polygon tests and outline builders are
 * layered on those. Every method is static and no state is shared, but several change the lines or
 * arrays passed to them in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TORLAREL
{
    /// <summary>
    /// A segment defined by two endpoints and two integer ids. MidP, Vector and Length are
    /// recomputed from the current endpoints on every read, so assigning StartPoint or EndP changes
    /// them at once. The parameterless constructor leaves both points null until they are assigned.
    /// </summary>
    public class PlateLine
    {
        //线的起始点
        public Point StartPoint;
        //线的终止点
        public Point EndP;
        //起始点ID
        public int StartId;
        //终止点ID
        public int EndId;
        //线的中点
        public Point MidP
        {
            get
            {
                // Halves the endpoint sum; for (0,0,0) and (4,2,0) this gives (2,1,0).
                return (StartPoint + EndP) / 2.0;
            }
        }
        //向量，终止点-起始点
        public Point Vector
        {
            get
            {
                // Points from start to end, so swapping the endpoints with ReverLine flips the
                // sign Relation reports and the direction ShortLine moves each end.
                return EndP - StartPoint;
            }
        }
        //线的长度
        public double Length
        {
            get
            {
                // Taken from the endpoints as stored, without the z flattening that other methods
                // apply to their copies.
                return (EndP - StartPoint).Length;
            }
        }
        //构造函数
        public PlateLine()
        {
        }

        /// <summary>
        /// Builds new Point objects from p1 and p2 rather than storing the arguments; StartId and
        /// EndId stay 0.
        /// </summary>
        public PlateLine(Point p1, Point p2)
        {
            this.StartPoint = new Point(p1);
            this.EndP = new Point(p2);
        }

        /// <summary>
        /// Builds new endpoint Points from pl1; StartId and EndId are not carried over and stay 0.
        /// </summary>
        public PlateLine(PlateLine pl1)
        {
            this.StartPoint = new Point(pl1.StartPoint);
            this.EndP = new Point(pl1.EndP);
        }

        /// <summary>
        /// 计算当前线宽
        /// </summary>
        /// <param name="BeamLine1"></param>
        /// <param name="RefP1"></param>
        /// <param name="B"></param>
        /// <param name="H"></param>
        /// <param name="rotAngle"></param>
        /// <returns></returns>
        public static double GetCurLength(PlateLine BeamLine1, Point RefP1, int B, int H, double rotAngle)
        {
            // Works on flattened copies of the reference point and the beam line, so z plays no
            // part. A B by H rectangle centred on RefP1 and turned by rotAngle is built, and the
            // first edge that crosses the beam line gives the result: the distance from the
            // crossing point to the nearer beam endpoint. 0 is returned when no edge qualifies.
            Point p1 = new Point(RefP1);
            p1.z = 0;
            PlateLine pl1 = new PlateLine(BeamLine1);
            pl1.StartPoint.z = 0;
            pl1.EndP.z = 0;
            Point[] relP = new Point[4];
            Point[] checkP = new Point[4];
            PlateLine[] OutLine = new PlateLine[4];
            // Corners relative to the centre, in order (-,-), (+,-), (+,+), (-,+). Dividing by 2.0
            // keeps odd sizes exact: B = 5 gives 2.5, not 2.
            relP[0] = new Point(-B / 2.0, -H / 2.0, 0);
            relP[1] = new Point(B / 2.0, -H / 2.0, 0);
            relP[2] = new Point(B / 2.0, H / 2.0, 0);
            relP[3] = new Point(-B / 2.0, H / 2.0, 0);
            Point vert = new Point(1, 0, 0);
            double[] cosAngle = new double[relP.Length];
            for (int i = 0; i < relP.Length; i++)
            {
                // Each corner is rotated by converting it to a radius and an angle and back again.
                double dis = relP[i].Length;
                // Point * Point divides the dot product by both lengths, so this is the cosine of
                // the corner's angle to the x-axis.
                double cosRes = relP[i] * vert;
                cosAngle[i] = Math.Acos(cosRes);
                // Acos only returns 0 to pi, so a negative cross product (here just relP.y) moves
                // the angle into pi to 2*pi, which keeps corners below the x-axis on the right
                // side.
                if (vert.x * relP[i].y - vert.y * relP[i].x < 0)
                {
                    cosAngle[i] = 2 * Math.PI - cosAngle[i];
                }
                cosAngle[i] = cosAngle[i] + rotAngle;
                // Example: B = 4, H = 2, corner (2,1) has radius sqrt(5) and angle 0.4636; with
                // rotAngle = pi/2 the angle becomes 2.0344 and the corner becomes (-1, 2), which
                // is (2,1) turned by 90 degrees.
                relP[i] = new Point(dis * Math.Cos(cosAngle[i]), dis * Math.Sin(cosAngle[i]), 0);
            }
            for (int i = 0; i < relP.Length; i++)
            {
                checkP[i] = p1 + relP[i];
            }
            for (int i = 0; i < checkP.Length; i++)
            {
                // R1 wraps to 0 for the last corner, so the four edges close the rectangle: 0-1,
                // 1-2, 2-3, 3-0.
                int R1 = 0;
                if (i != checkP.Length - 1)
                {
                    R1 = i + 1;
                }
                OutLine[i] = new PlateLine(checkP[i], checkP[R1]);
            }
            for (int i = 0; i < OutLine.Length; i++)
            {
                // Only a result of 1 counts; collinear overlap (0) is skipped. The intersection
                // must also lie on the beam line by Relation's distance tolerance before a length
                // is returned.
                if (PlateLine.Isintersect(pl1, OutLine[i]) == 1)
                {
                    Point P1 = PlateLine.GetIntersection(pl1, OutLine[i]);
                    if ((P1 != null) && Relation(pl1, P1) == 0)
                    {
                        // Of the two beam endpoints, the one nearer the crossing point gives the
                        // returned length.
                        if ((pl1.StartPoint - P1).Length > (pl1.EndP - P1).Length)
                        {
                            return (pl1.EndP - P1).Length;
                        }
                        else
                        {
                            return (pl1.StartPoint - P1).Length;
                        }
                    }
                }
            }
            // 0 means no rectangle edge met the beam line under the tests above.
            return 0;
        }
        /// <summary>
        /// 两条平面线段合并规则
        /// 1.如果其中一条线在垂直方向上，则两条线段不合并
        /// 2.如果两条线段都在一个平面上并且线段之间的最小距离小于distance,则合并
        /// </summary>
        /// <param name="pl1"></param>
        /// <param name="pl2"></param>
        /// <param name="ErrorMerrge"></param>
        public static void JointLine(ref PlateLine pl1, ref PlateLine pl2, double ErrorMerrge = 1.0, double ZErrorMerge = 1E7)
        {
            // Snaps the facing ends of two lines together when they are close, changing the passed
            // objects in place. Parallel lines get a shared midpoint. Other lines get the foot of
            // the nearest endpoint on the other line. Nothing changes when no pair is within
            // ErrorMerrge.
            if (Point.IsParallel(pl1.Vector, pl2.Vector))
            {
                // Parallel lines that lie farther apart than ErrorMerrge at both of pl2's
                // endpoints are left alone, so side-by-side lines are never pulled into one.
                if (Math.Min(PlateLine.GetDisToLine(pl1, pl2.StartPoint, 1e7), PlateLine.GetDisToLine(pl1, pl2.EndP, 1e7)) > ErrorMerrge)
                {
                    return;
                }
                // The four endpoint-to-endpoint vectors, in the order start-start, end-start,
                // start-end, end-end (pl1 end first in index 1); index is the first minimum, so
                // ties keep the lower index.
                Point[] LengthArr = new Point[4];
                LengthArr[0] = pl2.StartPoint - pl1.StartPoint;
                LengthArr[1] = pl2.StartPoint - pl1.EndP;
                LengthArr[2] = pl2.EndP - pl1.StartPoint;
                LengthArr[3] = pl2.EndP - pl1.EndP;
                Point PNew = new Point();
                double MinLength = LengthArr[0].Length;
                int index = 0;
                for (int i = 1; i < LengthArr.Length; i++)
                {
                    if (MinLength > LengthArr[i].Length)
                    {
                        MinLength = LengthArr[i].Length;
                        index = i;
                    }
                }
                // Even on one line, ends that are more than ErrorMerrge apart stay separate.
                if (MinLength > ErrorMerrge)
                {
                    return;
                }
                if (index == 0)
                {
                    // Example: pl1 (0,0)-(10,0) and pl2 (10.4,0)-(20,0) give index 1 with length
                    // 0.4; with ErrorMerrge = 1, pl1.EndP and pl2.StartPoint both become (10.2,0).
                    PNew = (pl2.StartPoint + pl1.StartPoint) / 2.0;
                    pl1.StartPoint = new Point(PNew);
                    pl2.StartPoint = new Point(PNew);
                }
                else if (index == 1)
                {
                    PNew = (pl2.StartPoint + pl1.EndP) / 2.0;
                    pl2.StartPoint = new Point(PNew);
                    pl1.EndP = new Point(PNew);

                }
                else if (index == 2)
                {
                    PNew = (pl2.EndP + pl1.StartPoint) / 2.0;
                    pl2.EndP = new Point(PNew);
                    pl1.StartPoint = new Point(PNew);
                }
                else if (index == 3)
                {
                    PNew = (pl2.EndP + pl1.EndP) / 2.0;
                    pl2.EndP = new Point(PNew);
                    pl1.EndP = new Point(PNew);
                }
            }
            else
            {
                // Only start-to-start and end-to-end z gaps are checked; with the default
                // ZErrorMerge of 1e7 this rarely stops anything.
                if (Math.Abs(pl1.StartPoint.z - pl2.StartPoint.z) > ZErrorMerge
                    || Math.Abs(pl1.EndP.z - pl2.EndP.z) > ZErrorMerge)
                {
                    return;
                }
                // Distance from each endpoint to its foot on the other line's infinite extension:
                // pl2's ends onto pl1 first, then pl1's ends onto pl2.
                double[] PProjectLen = new double[4];
                PProjectLen[0] = PlateLine.GetVectorToJoint(pl1, pl2.StartPoint).Length;
                PProjectLen[1] = PlateLine.GetVectorToJoint(pl1, pl2.EndP).Length;
                PProjectLen[2] = PlateLine.GetVectorToJoint(pl2, pl1.StartPoint).Length;
                PProjectLen[3] = PlateLine.GetVectorToJoint(pl2, pl1.EndP).Length;
                if(PProjectLen.Min() > ErrorMerrge)
                {
                    return;
                }
                // Strict less-than keeps the first minimum, so on a tie an endpoint of pl2
                // projected onto pl1 is chosen before the reverse.
                int MinIndex = 0;
                for (int i = 0; i < PProjectLen.Length; i++)
                {
                    if (PProjectLen[i] < PProjectLen[MinIndex])
                    {
                        MinIndex = i;
                    }
                }
                Point Joint = null;
                if (MinIndex == 0)
                {
                    Joint = PlateLine.GetVertJoint(pl1, pl2.StartPoint);
                }
                // Joint is the foot of the chosen endpoint on the other line, so it lies on one
                // line's extension and near the other line's end.
                switch (MinIndex)
                {
                    case 0:
                        Joint = PlateLine.GetVertJoint(pl1, pl2.StartPoint);
                        break;
                    case 1:
                        Joint = PlateLine.GetVertJoint(pl1, pl2.EndP);
                        break;
                    case 2:
                        Joint = PlateLine.GetVertJoint(pl2, pl1.StartPoint);
                        break;
                    case 3:
                        Joint = PlateLine.GetVertJoint(pl2, pl1.EndP);
                        break;
                }
                if (Joint == null)
                {
                    return;
                }
                //如果交点在两条线内部,则更改线的起始点属性
                if (PlateLine.LocRelation(pl1, Joint, ErrorMerrge) == 0 && PlateLine.LocRelation(pl2, Joint, ErrorMerrge) == 0)
                {
                    // Joint takes each line's start z before it is copied into that line, so a
                    // moved endpoint keeps its line's level.
                    Joint.z = pl1.StartPoint.z;
                    double[] LengthP = new double[2];
                    LengthP[0] = (pl1.StartPoint - Joint).Length;
                    LengthP[1] = (pl1.EndP - Joint).Length;
                    // Only an endpoint within ErrorMerrge of Joint moves; a far end of a long line
                    // is never dragged to the corner.
                    if (LengthP[0] <= LengthP[1] && LengthP[0] < ErrorMerrge)
                    {
                        pl1.StartPoint = new Point(Joint);
                    }
                    else if (LengthP[0] > LengthP[1] && LengthP[1] < ErrorMerrge)
                    {
                        pl1.EndP = new Point(Joint);
                    }
                    Joint.z = pl2.StartPoint.z;
                    LengthP = new double[2];
                    LengthP[0] = (pl2.StartPoint - Joint).Length;
                    LengthP[1] = (pl2.EndP - Joint).Length;
                    if (LengthP[0] <= LengthP[1] && LengthP[0] < ErrorMerrge)
                    {
                        pl2.StartPoint = new Point(Joint);
                    }
                    else if (LengthP[0] > LengthP[1] && LengthP[1] < ErrorMerrge)
                    {
                        pl2.EndP = new Point(Joint);
                    }
                }
            }
        }

        public static void JointLine2(ref PlateLine pl1, ref PlateLine pl2)
        {
            // Joins the ends that share an id by moving both onto the foot of pl2's matching
            // endpoint on pl1's line. The branches are tried in order start-start, start-end,
            // end-start, end-end, and only the first match acts. A null foot leaves both lines
            // unchanged.
            Point Intersection=null;
            if (pl1.StartId == pl2.StartId)
            {
                Intersection = PlateLine.GetVertJoint(pl1, pl2.StartPoint);
                if (Intersection != null)
                {
                    pl1.StartPoint = new Point(Intersection);
                    pl2.StartPoint = new Point(Intersection);
                }
            }
            else if(pl1.StartId == pl2.EndId)
            {
                Intersection = PlateLine.GetVertJoint(pl1, pl2.EndP);
                if (Intersection != null)
                {
                    pl1.StartPoint = new Point(Intersection);
                    pl2.EndP = new Point(Intersection);
                }
            }
            else if(pl1.EndId == pl2.StartId)
            {
                Intersection = PlateLine.GetVertJoint(pl1, pl2.StartPoint);
                if (Intersection != null)
                {
                    pl1.EndP = new Point(Intersection);
                    pl2.StartPoint = new Point(Intersection);
                }
            }
            else if(pl1.EndId == pl2.EndId)
            {
                Intersection = PlateLine.GetVertJoint(pl1, pl2.EndP);
                if(Intersection != null)
                {
                    pl1.EndP = new Point(Intersection);
                    pl2.EndP = new Point(Intersection);
                }
            }
        }
        /// <summary>
        /// 判断两线段是否相同
        /// </summary>
        /// <param name="Pl1"></param>
        /// <param name="Pl2"></param>
        /// <param name="ErrorMerge"></param>
        /// <returns></returns>
        public static bool IsTwoLineSame(PlateLine Pl1, PlateLine Pl2, double ErrorMerge = 0.1)
        {
            // Compares flattened copies, so lines at different levels but with the same plan
            // position count as the same, in either direction.
            if (Pl1 == null || Pl2 == null)
            {
                return false;
            }
            PlateLine pl1 = new PlateLine(Pl1);
            PlateLine pl2 = new PlateLine(Pl2);
            pl1.StartPoint.z = 0;
            pl1.EndP.z = 0;
            pl2.StartPoint.z = 0;
            pl2.EndP.z = 0;
            if ((pl1.StartPoint.IsSame(pl2.StartPoint, ErrorMerge) && pl1.EndP.IsSame(pl2.EndP, ErrorMerge)) ||
                (pl1.StartPoint.IsSame(pl2.EndP, ErrorMerge) && pl1.EndP.IsSame(pl2.StartPoint, ErrorMerge)))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 获取两线的交点
        /// </summary>
        /// <param name="plateLine1"></param>
        /// <param name="plateLine2"></param>
        /// <param name="ZErrorMerge"></param>
        /// <returns></returns>
        public static Point GetIntersection(PlateLine plateLine1, PlateLine plateLine2, double ZErrorMerge = 1e7)
        {
            // The z tolerance is raised to at least 1 before any comparison.
            if (ZErrorMerge < 1)
            {
                ZErrorMerge = 1;
            }
            // Only these copies are read; the inputs are never changed.
            PlateLine pl1 = new PlateLine(plateLine1);
            PlateLine pl2 = new PlateLine(plateLine2);
            Point IntersectionP = null;
            // A point is computed only when all four endpoint pairs differ in z by at most
            // ZErrorMerge; in any other case null is returned. The result is the crossing of the
            // two infinite lines, with no check that it lies within either segment, and it always
            // takes pl1's start z.
            if ( //两线均不垂直于X轴方向或Y轴方向
                (Math.Abs(pl1.StartPoint.x - pl2.StartPoint.x) > 0.01 && Math.Abs(pl1.StartPoint.x - pl2.EndP.x) > 0.01 &&
                  Math.Abs(pl1.EndP.x - pl2.StartPoint.x) > 0.01 && Math.Abs(pl1.EndP.x - pl2.EndP.x) > 0.01) &&
                (Math.Abs(pl1.StartPoint.y - pl2.StartPoint.y) > 0.01 && Math.Abs(pl1.StartPoint.y - pl2.EndP.y) > 0.01 &&
                  Math.Abs(pl1.EndP.y - pl2.StartPoint.y) > 0.01 && Math.Abs(pl1.EndP.y - pl2.EndP.y) > 0.01 &&
                  Math.Abs(pl1.StartPoint.z - pl2.StartPoint.z) > ZErrorMerge && Math.Abs(pl1.StartPoint.z - pl2.EndP.z) > ZErrorMerge &&
                  Math.Abs(pl1.EndP.z - pl2.StartPoint.z) > ZErrorMerge && Math.Abs(pl1.EndP.z - pl2.EndP.z) > ZErrorMerge)
                )
            {
                return IntersectionP;
            }
            else if (Math.Abs(pl1.StartPoint.z - pl2.StartPoint.z) <= ZErrorMerge && Math.Abs(pl1.StartPoint.z - pl2.EndP.z) <= ZErrorMerge &&
                     Math.Abs(pl1.EndP.z - pl2.StartPoint.z) <= ZErrorMerge && Math.Abs(pl1.EndP.z - pl2.EndP.z) <= ZErrorMerge)
            {
                // pl1 is vertical within 1e-5. When pl2 is vertical too the lines are parallel and
                // null is returned.
                if (Math.Abs(pl1.StartPoint.x - pl1.EndP.x) <= 1e-5)
                {
                    if (Math.Abs(pl2.StartPoint.x - pl2.EndP.x) > 1e-5)
                    {
                        if (Math.Abs(pl2.StartPoint.y - pl2.EndP.y) <= 1e-5)
                        {
                            IntersectionP = new Point(pl1.StartPoint.x, pl2.StartPoint.y, pl1.StartPoint.z);
                        }
                        else
                        {
                            // k2 is pl2's slope, the change in y over the change in x, and b2 its
                            // y-intercept; the local names do not follow x and y. The crossing is
                            // pl2's line evaluated at pl1's x.
                            double y1 = pl2.EndP.y;
                            double x1 = pl2.StartPoint.y;
                            double y2 = pl2.EndP.x;
                            double x2 = pl2.StartPoint.x;
                            double k2 = (y1 - x1) / (y2 - x2);
                            double b2 = x1 - k2 * x2;
                            double x = pl1.StartPoint.x;
                            double y = k2 * x + b2;
                            double z = pl1.StartPoint.z;
                            IntersectionP = new Point(x, y, z);
                        }
                    }
                    else
                    {
                        return IntersectionP;
                    }
                }
                else if (Math.Abs(pl1.StartPoint.y - pl1.EndP.y) <= 1e-5)
                {
                    // pl1 is horizontal: a vertical pl2 gives (pl2's x, pl1's y), a horizontal pl2
                    // gives null, and otherwise pl2's slope form is solved for x at pl1's y.
                    if (Math.Abs(pl2.StartPoint.y - pl2.EndP.y) > 1e-5)
                    {
                        if (Math.Abs(pl2.StartPoint.x - pl2.EndP.x) <= 1e-5)
                        {
                            IntersectionP = new Point(pl2.StartPoint.x, pl1.StartPoint.y, pl1.StartPoint.z);
                        }
                        else
                        {
                            double y1 = pl2.EndP.y;
                            double x1 = pl2.StartPoint.y;
                            double y2 = pl2.EndP.x;
                            double x2 = pl2.StartPoint.x;
                            double k2 = (y1 - x1) / (y2 - x2);
                            double b2 = x1 - k2 * x2;
                            double y = pl1.StartPoint.y;
                            double x = (y - b2) / k2;
                            double z = pl1.StartPoint.z;
                            IntersectionP = new Point(x, y, z);
                        }
                    }
                    else
                    {
                        return IntersectionP;
                    }
                }
                else
                {
                    if (Math.Abs(pl2.StartPoint.y - pl2.EndP.y) <= 1e-5)
                    {
                        // pl2 is horizontal: pl1's slope form is solved for x at pl2's y, and the
                        // point is built as (that x, pl2's y); the swapped local names cancel out.
                        double y1 = pl1.EndP.y;
                        double x1 = pl1.StartPoint.y;
                        double y2 = pl1.EndP.x;
                        double x2 = pl1.StartPoint.x;
                        double k1 = (y1 - x1) / (y2 - x2);
                        double b1 = x1 - k1 * x2;
                        double x = pl2.StartPoint.y;
                        double y = (x - b1) / k1;
                        double z = pl1.StartPoint.z;
                        IntersectionP = new Point(y, x, z);
                    }
                    else if (Math.Abs(pl2.StartPoint.x - pl2.EndP.x) <= 1e-5)
                    {
                        // pl2 is vertical: pl1's line is evaluated at pl2's x.
                        double y1 = pl1.EndP.y;
                        double x1 = pl1.StartPoint.y;
                        double y2 = pl1.EndP.x;
                        double x2 = pl1.StartPoint.x;
                        double k1 = (y1 - x1) / (y2 - x2);
                        double b1 = x1 - k1 * x2;
                        double x = pl2.StartPoint.x;
                        double y = k1 * x + b1;
                        double z = pl1.StartPoint.z;
                        IntersectionP = new Point(x, y, z);
                    }
                    else if (Math.Abs(pl2.StartPoint.x - pl2.EndP.x) <= 1e-5)
                    {
                        IntersectionP = new Point(pl2.StartPoint.x, pl1.StartPoint.y, pl1.StartPoint.z);
                    }
                    else
                    {
                        // General case: x = (b2 - b1) / (k1 - k2), where b2 = y4 - k2*x4. Example:
                        // pl1 (0,0)-(2,2) gives k1 = 1, b1 = 0; pl2 from (0,2) to (2,0) gives k2 =
                        // -1, so x = -(2 - 0 - 0)/(-2) = 1, y = 1.
                        double x1 = pl1.EndP.x;
                        double x2 = pl1.StartPoint.x;
                        double y1 = pl1.EndP.y;
                        double y2 = pl1.StartPoint.y;
                        double k1 = (y1 - y2) / (x1 - x2);
                        double b1 = y2 - k1 * x2;
                        double y3 = pl2.EndP.y;
                        double y4 = pl2.StartPoint.y;
                        double x3 = pl2.EndP.x;
                        double x4 = pl2.StartPoint.x;
                        double k2 = (y3 - y4) / (x3 - x4);
                        double x = -(y4 - k2 * x4 - b1) / (k2 - k1);
                        double y = k1 * x + b1;
                        double z = pl1.StartPoint.z;
                        IntersectionP = new Point(x, y, z);
                    }
                }
            }
            // Falls through with null when the z check above failed.
            return IntersectionP;
        }
        /// <summary>
        /// 判断p1点在pl1线的左侧or右侧,如果点在直线上，返回0
        /// </summary>
        /// <param name="pl1"></param>
        /// <param name="p1"></param>
        /// <returns></returns>
        public static int Relation(PlateLine pl1, Point p1, double ErrorMerge = 0.001, double LengthMerge = 0.03280839895013123)
        {
            // Returns 0 when the point is within LengthMerge of the line's infinite extension.
            // Otherwise the sign of a plan cross product is returned: -1 on one side, 1 on the
            // other, and 0 when the cross product is within ErrorMerge scaled by p0.Length.
            // GetDisToLine returns 1000 when no foot is found, so such points skip the first test.
            double dis = GetDisToLine(pl1, p1);
            if (dis < LengthMerge)
            {
                return 0;
            }
            Point p0 = pl1.EndP - pl1.StartPoint;
            Point p2 = p1 - pl1.StartPoint;
            Point p3 = p1 - pl1.EndP;
            // The longer of the two vectors from the endpoints is kept, since a point near an
            // endpoint gives a short vector with an unstable direction.
            if (p2.Length < p3.Length)
            {
                p2 = new Point(p3);
            }
            Point.GetNormalizedVector(ref p0);
            Point.GetNormalizedVector(ref p2);
            // Example: for a line along +x, p0 = (1,0); a point above it gives p2 = (0,1) and temp
            // = 0*0 - 1*1 = -1, so -1; a point below gives 1.
            double temp = p2.x * p0.y - p2.y * p0.x;
            if (temp < -p0.Length * ErrorMerge)
            {
                return -1;
            }
            else if (temp > p0.Length * ErrorMerge)
            {
                return 1;
            }
            return 0;
        }
        /// <summary>
        /// 缩短或加长线的长度
        /// </summary>
        /// <param name="pline"></param>
        /// <param name="shortLength"></param>
        /// <returns></returns>
        public static void ShortLine(ref PlateLine pline, double shortLength)
        {
            // Each end moves inward by shortLength along the line, so the length falls by twice
            // that: a 10 long line with shortLength = 2 becomes 6 long. A negative value lengthens
            // it instead.
            Point stP = pline.StartPoint + pline.Vector * shortLength / pline.Length;
            Point endP = pline.EndP - pline.Vector * shortLength / pline.Length;
            pline.StartPoint = new Point(stP);
            pline.EndP = new Point(endP);
        }
        /// <summary>
        /// 外延线段
        /// </summary>
        /// <param name="pl"></param>
        /// <param name="ErrorMerge"></param>
        public static void ExtrenLength(ref PlateLine pl, double ErrorMerge = 0.8)
        {
            // Each end moves outward by ErrorMerge along the line, so a 10 long line becomes 11.6
            // long with the default 0.8.
            Point IP = pl.EndP - pl.StartPoint;
            pl.StartPoint = new Point(pl.StartPoint - (IP / IP.Length) * ErrorMerge);
            pl.EndP = new Point(pl.EndP + (IP / IP.Length) * ErrorMerge);
        }
        /// <summary>
        /// 两条平面线段相交检查 -
        /// </summary>
        /// <param name="L1"></param>
        /// <param name="L2"></param>
        /// <returns></returns>
        public static int Isintersect(PlateLine L1, PlateLine L2, double ErrorMerge = 1, double ZErrorMerge = 1e7, double LocMerge = 0.5)
        {
            // Returns 1 when the segments cross or one end of pl2 touches pl1, 0 when they are
            // collinear and overlap, and -1 otherwise. Flattened copies are compared, each first
            // lengthened at both ends by ErrorMerge, so ends that stop just short of each other
            // still count as meeting.
            PlateLine pl1 = new PlateLine(L1);
            PlateLine pl2 = new PlateLine(L2);
            pl1.StartPoint.z = 0;
            pl1.EndP.z = 0;
            pl2.StartPoint.z = 0;
            pl2.EndP.z = 0;
            PlateLine.ExtrenLength(ref pl1, ErrorMerge);
            PlateLine.ExtrenLength(ref pl2, ErrorMerge);
            // Side of pl2's two endpoints relative to pl1; a product below zero means they lie on
            // opposite sides.
            int r1 = PlateLine.Relation(pl1, pl2.StartPoint);
            int r2 = PlateLine.Relation(pl1, pl2.EndP);
            if (r1 * r2 < 0)
            {
                // The infinite lines are then crossed, and the point must fall within both
                // lengthened segments by LocMerge.
                Point ip1 = PlateLine.GetIntersection(pl1, pl2, ZErrorMerge);
                if (ip1 == null)
                {
                    return -1;
                }
                int x1 = PlateLine.LocRelation(pl1, ip1, LocMerge);
                int x2 = PlateLine.LocRelation(pl2, ip1, LocMerge);
                if (x1 == 0 && x2 == 0)  //相交
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
            else if (r1 == 0 && r2 == 0)  //共线
            {
                // Collinear lines overlap when either end of pl2 falls within pl1's span.
                if (PlateLine.LocRelation(pl1, pl2.StartPoint, LocMerge) == 0 || PlateLine.LocRelation(pl1, pl2.EndP, LocMerge) == 0)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else if (r1 == 0 && r2 != 0)  //pl2的端点落在pl1上
            {
                // Only the endpoint that lies on pl1's line is checked against pl1's span.
                if (PlateLine.LocRelation(pl1, pl2.StartPoint, LocMerge) == 0)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
            else if (r1 != 0 && r2 == 0)  //pl2的端点落在pl1上
            {
                if (PlateLine.LocRelation(pl1, pl2.EndP, LocMerge) == 0)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                return -1; //不相交
            }
        }
        /// <summary>
        /// pl1线对p1点的位置，在线上返回0，不在返回-1
        /// </summary>
        /// <param name="Pl1"></param>
        /// <param name="P1"></param>
        /// <returns></returns>
        public static int LocRelation(PlateLine PL1, Point P1, double Error_Merge = 0.5)
        {
            // Returns 0 when the flattened point is no farther than the segment's length plus
            // Error_Merge from each endpoint. This tests position along the segment, not distance
            // from it: for (0,0)-(10,0) with 0.5, (12,0) gives 12 > 10.5 and -1, but (5,3) gives
            // about 5.83 to each end and 0. Callers pair it with Relation or with a point already
            // on the line.
            PlateLine Pl1 = new PlateLine(PL1);
            Point P = new Point(P1);
            P.z = 0;
            Pl1.StartPoint.z = 0;
            Pl1.EndP.z = 0;
            Point L1 = P - Pl1.StartPoint;
            Point L2 = P - Pl1.EndP;
            double Length1 = L1.Length;
            double Length2 = L2.Length;
            double LengthL1 = Pl1.Length;
            if (Length1 <= LengthL1 + Error_Merge && Length2 <= LengthL1 + Error_Merge)
            {
                return 0;
            }
            return -1;
        }
        /// <summary>
        /// 获取点到线的距离
        /// </summary>
        /// <param name="plineL"></param>
        /// <param name="plateP"></param>
        /// <returns></returns>
        public static double GetDisToLine(PlateLine plineL, Point plateP, double ZErrorMerge = 1e7)
        {
            // Intersects the line with a line through the point along Point.GetVertVector of its
            // direction, then measures from the point to that foot. The foot takes the point's z
            // first, so only the plan offset counts.
            Point VertVector = Point.GetVertVector(plineL.Vector);
            PlateLine pLine02 = new PlateLine(plateP, plateP + VertVector);
            Point NewPoint1 = GetIntersection(plineL, pLine02, ZErrorMerge);
            if (NewPoint1 == null)
            {
                // 1000 is returned when no foot is found, for example when the z gap exceeds
                // ZErrorMerge, so callers comparing against small tolerances treat the point as
                // far away.
                return 1000;
            }
            NewPoint1.z = plateP.z;
            return (NewPoint1 - plateP).Length;
        }
        /// <summary>
        /// 获取点到线的投影向量
        /// </summary>
        /// <param name="plineL"></param>
        /// <param name="plateP"></param>
        /// <returns></returns>
        public static Point GetVectorToJoint(PlateLine plineL, Point plateP)
        {
            // A copy takes the line's level, so the caller's point keeps its z.
            plateP = new Point(plateP);
            plateP.z = plineL.StartPoint.z;
            Point vert = Point.GetVertVector(plineL.Vector);
            PlateLine pl1 = new PlateLine(plateP, plateP + vert);
            Point p1 = PlateLine.GetIntersection(plineL, pl1);
            if (p1 == null)
            {
                return null;
            }
            // The vector runs from the point to its foot; its length is the plan distance, with z
            // aligned to the line's start level.
            p1.z = plateP.z;
            return p1 - plateP;
        }
        /// <summary>
        /// 获取点到直线的交点
        /// </summary>
        /// <param name="plineL"></param>
        /// <param name="plateP"></param>
        /// <returns></returns>
        public static Point GetVertJoint(PlateLine plineL, Point plateP)
        {
            // A copy of the point is set to the line's level so the perpendicular line passes the
            // z check in GetIntersection; the caller's point keeps its z.
            plateP = new Point(plateP);
            plateP.z = plineL.StartPoint.z;
            Point VertVector = Point.GetVertVector(plineL.Vector);
            PlateLine pLine02 = new PlateLine(plateP, plateP + VertVector);
            return GetIntersection(plineL, pLine02);
        }
        /// <summary>
        /// 判断两平面线段关系
        /// </summary>
        /// <param name="LengthP1"></param>
        /// <param name="LengthP2"></param>
        /// <param name="Error_Merge"></param>
        /// <param name="RatioError_Merge"></param>
        /// <returns></returns>
        public static int PointRelation(double[] LengthP1, double[] LengthP2, int indexP1, int indexP2, double Error_Merge = 1, double RatioError_Merge = 0.1)
        {
            // Compares entry indexP1 of one length list with entry indexP2 of another, each
            // divided by its list's last entry. It returns -1 or 1 only when both the ratio gap
            // (RatioError_Merge) and the raw gap (Error_Merge) are exceeded, and 0 otherwise. Each
            // list must be non-empty, and its last entry is the divisor.
            double MaxLengthP1 = LengthP1[LengthP1.Length - 1];
            double MaxLengthP2 = LengthP2[LengthP2.Length - 1];
            // Example: LengthP1 = {2,10}, LengthP2 = {5,10}, both indexes 0: 0.2 < 0.9 * 0.5 =
            // 0.45 and 2 - 5 = -3 < -1, so -1 is returned.
            if (((LengthP1[indexP1] / MaxLengthP1) < ((1 - RatioError_Merge) * LengthP2[indexP2] / MaxLengthP2)) &&
                ((LengthP1[indexP1] - LengthP2[indexP2]) < -Error_Merge))
            {
                return -1;
            }
            else if (((LengthP1[indexP1] / MaxLengthP1) > ((1 + RatioError_Merge) * LengthP2[indexP2] / MaxLengthP2)) &&
                     ((LengthP1[indexP1] - LengthP2[indexP2]) > Error_Merge))
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// 反转线条
        /// </summary>
        /// <param name="Pl1"></param>
        public static void ReverLine(ref PlateLine Pl1)
        {
            // Swaps the endpoints using new Point objects; the ids are not swapped.
            Point NewP = new Point(Pl1.StartPoint);
            Pl1.StartPoint = new Point(Pl1.EndP);
            Pl1.EndP = new Point(NewP);
        }
        /// <summary>
        /// 判断两直线是否垂直
        /// </summary>
        /// <param name="pl1"></param>
        /// <param name="pl2"></param>
        /// <param name="ErrorMerge"></param>
        /// <returns></returns>
        public static bool IsTwoLineVert(PlateLine pl1, PlateLine pl2, double ErrorMerge = 0.1)
        {
            // Point * Point gives the cosine, so the tolerance does not depend on the lengths.
            if (Math.Abs(pl1.Vector * pl2.Vector) < ErrorMerge)
            {
                // With the default 0.1, a cosine below 0.1 in size accepts angles between about
                // 84.3 and 95.7 degrees.
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 获取两线的关系
        /// </summary>
        /// <param name="pl1"></param>
        /// <param name="pl2"></param>
        /// <returns></returns>
        public static double[] GetTwoLineDis(PlateLine pl1, PlateLine pl2)
        {
            // The result holds three values: the nearest endpoint-pair distance, the midpoint
            // distance, and the distance between the other two endpoints. A fourth value is
            // appended when both cross projections exist. Example: (0,0)-(10,0) and (0,2)-(10,2)
            // give {2, 2, 2} before that step.
            double[] res1 = new double[3];
            double[] resT = new double[4];
            resT[0] = (pl1.StartPoint - pl2.StartPoint).Length;
            resT[1] = (pl1.StartPoint - pl2.EndP).Length;
            resT[2] = (pl1.EndP - pl2.StartPoint).Length;
            resT[3] = (pl1.EndP - pl2.EndP).Length;
            // Strict less-than keeps the first minimum, so ties prefer start-start.
            int LocIndex = 0;
            for (int i = 0; i < resT.Length; i++)
            {
                if (resT[i] < resT[LocIndex])
                {
                    LocIndex = i;
                }
            }
            if (LocIndex == 0)
            {
                res1[0] = resT[0];
                res1[1] = (pl1.MidP - pl2.MidP).Length;
                res1[2] = (pl1.EndP - pl2.EndP).Length;
            }
            else if (LocIndex == 1)
            {
                res1[0] = resT[1];
                res1[1] = (pl1.MidP - pl2.MidP).Length;
                res1[2] = (pl1.EndP - pl2.StartPoint).Length;
            }
            else if (LocIndex == 2)
            {
                res1[0] = resT[2];
                res1[1] = (pl1.MidP - pl2.MidP).Length;
                res1[2] = (pl1.StartPoint - pl2.EndP).Length;
            }
            else
            {
                res1[0] = resT[3];
                res1[1] = (pl1.MidP - pl2.MidP).Length;
                res1[2] = (pl1.StartPoint - pl2.StartPoint).Length;
            }
            int NearJ = 0;
            int TJ = 0;
            // pl2's start is projected onto pl1, falling back to its end when that gives null; JP2
            // does the same for pl1 onto pl2.
            Point JP1 = PlateLine.GetVertJoint(pl1, pl2.StartPoint);
            if (JP1 == null)
            {
                JP1 = PlateLine.GetVertJoint(pl1, pl2.EndP);
            }
            if (JP1 != null)
            {
                NearJ++;
            }
            Point JP2 = PlateLine.GetVertJoint(pl2, pl1.StartPoint);
            if (JP2 == null)
            {
                JP2 = PlateLine.GetVertJoint(pl2, pl1.EndP);
            }
            if (JP2 != null)
            {
                TJ++;
            }
            // The appended value is the larger of the two feet's distances back to the other line,
            // so one number bounds the gap seen from either line.
            if (NearJ != 0 && TJ != 0)
            {
                double Dis1 = PlateLine.GetDisToLine(pl2, JP1);
                double Dis2 = PlateLine.GetDisToLine(pl1, JP2);
                Array.Resize(ref res1, res1.Length + 1);
                res1[res1.Length - 1] = Math.Max(Dis1, Dis2);
            }
            return res1;
        }
        /// <summary>
        /// 获取最近的2个端点
        /// </summary>
        /// <param name="pl1"></param>
        /// <param name="pl2"></param>
        /// <returns></returns>
        public static int[] GetNearPoint(PlateLine pl1, PlateLine pl2)
        {
            // Returns {pl1 end, pl2 end} for the closest endpoint pair, with 0 for StartPoint and
            // 1 for EndP; distances are measured on the stored points, z included.
            int[] res = new int[2];
            double[] resT = new double[4];
            resT[0] = (pl1.StartPoint - pl2.StartPoint).Length;
            resT[1] = (pl1.StartPoint - pl2.EndP).Length;
            resT[2] = (pl1.EndP - pl2.StartPoint).Length;
            resT[3] = (pl1.EndP - pl2.EndP).Length;
            int MinLoc = 0;
            for (int i = 0; i < resT.Length; i++)
            {
                if (resT[i] < resT[MinLoc])
                {
                    MinLoc = i;
                }
            }
            // Ties keep the lowest index, so equal distances resolve to start-start.
            if (MinLoc == 0)
            {
                res[0] = 0;
                res[1] = 0;
            }
            else if (MinLoc == 1)
            {
                res[0] = 0;
                res[1] = 1;
            }
            else if (MinLoc == 2)
            {
                res[0] = 1;
                res[1] = 0;
            }
            else
            {
                res[0] = 1;
                res[1] = 1;
            }
            return res;
        }
        /// <summary>
        /// 以较短的线条作为垂线，查看另一条线到垂线的距离
        /// </summary>
        /// <param name="pl1"></param>
        /// <param name="pl2"></param>
        /// <returns></returns>
        public static double GetVertLength(PlateLine pl1, PlateLine pl2)
        {
            // Measures the gap between two lines from the ends opposite their nearest pair. The
            // far end of pl1 is projected along pl2's perpendicular onto pl2; if the hit lies
            // within pl2, the distance to it is returned. Otherwise the far end of pl2 is tried
            // against pl1. -1 is returned when neither hit lies within its line.
            int[] res1 = PlateLine.GetNearPoint(pl1, pl2);
            Point p1 = null;
            if (res1[0] == 0 && res1[1] == 0)
            {
                // Pvert is for pl1's direction and Pvert1 for pl2's; each test line uses the other
                // line's vector.
                Point Pvert = Point.GetVertVector(pl1.Vector);
                Point Pvert1 = Point.GetVertVector(pl2.Vector);
                PlateLine pl1VertLine = new PlateLine(pl1.EndP, pl1.EndP + Pvert1);
                PlateLine pl2VertLine = new PlateLine(pl2.EndP, pl2.EndP + Pvert);
                // LocRelation uses its default 0.5 tolerance in every branch here.
                p1 = PlateLine.GetIntersection(pl1VertLine, pl2);
                int LocRes = -1;
                if (p1 != null)
                {
                    LocRes = PlateLine.LocRelation(pl2, p1);
                    if (LocRes == 0)
                    {
                        return (pl1.EndP - p1).Length;
                    }
                }
                // The second attempt runs whenever the first hit was null or outside pl2.
                if (LocRes != 0)
                {
                    p1 = PlateLine.GetIntersection(pl2VertLine, pl1);
                    LocRes = PlateLine.LocRelation(pl1, p1);
                    if (LocRes == 0)
                    {
                        return (pl2.EndP - p1).Length;
                    }
                }
                return -1;
            }
            else if (res1[0] == 0 && res1[1] == 1)
            {
                Point Pvert = Point.GetVertVector(pl1.Vector);
                Point Pvert1 = Point.GetVertVector(pl2.Vector);
                PlateLine pl1VertLine = new PlateLine(pl1.EndP, pl1.EndP + Pvert1);
                PlateLine pl2VertLine = new PlateLine(pl2.StartPoint, pl2.StartPoint + Pvert);
                p1 = PlateLine.GetIntersection(pl1VertLine, pl2);
                int LocRes = -1;
                if (p1 != null)
                {
                    LocRes = PlateLine.LocRelation(pl2, p1);
                    if (LocRes == 0)
                    {
                        return (pl1.EndP - p1).Length;
                    }
                }
                if (LocRes != 0)
                {
                    p1 = PlateLine.GetIntersection(pl2VertLine, pl1);
                    LocRes = PlateLine.LocRelation(pl1, p1);
                    if (LocRes == 0)
                    {
                        return (pl2.StartPoint - p1).Length;
                    }
                }
                return -1;
            }
            else if (res1[0] == 1 && res1[1] == 0)
            {
                Point Pvert = Point.GetVertVector(pl1.Vector);
                Point Pvert1 = Point.GetVertVector(pl2.Vector);
                PlateLine pl1VertLine = new PlateLine(pl1.StartPoint, pl1.StartPoint + Pvert1);
                PlateLine pl2VertLine = new PlateLine(pl2.EndP, pl2.EndP + Pvert);
                p1 = PlateLine.GetIntersection(pl1VertLine, pl2);
                int LocRes = -1;
                if (p1 != null)
                {
                    LocRes = PlateLine.LocRelation(pl2, p1);
                    if (LocRes == 0)
                    {
                        return (pl1.StartPoint - p1).Length;
                    }
                }
                if (LocRes != 0)
                {
                    p1 = PlateLine.GetIntersection(pl2VertLine, pl1);
                    LocRes = PlateLine.LocRelation(pl1, p1);
                    if (LocRes == 0)
                    {
                        return (pl2.EndP - p1).Length;
                    }
                }
                return -1;
            }
            else if (res1[0] == 1 && res1[1] == 1)
            {
                Point Pvert = Point.GetVertVector(pl1.Vector);
                Point Pvert1 = Point.GetVertVector(pl2.Vector);
                PlateLine pl1VertLine = new PlateLine(pl1.StartPoint, pl1.StartPoint + Pvert1);
                PlateLine pl2VertLine = new PlateLine(pl2.StartPoint, pl2.StartPoint + Pvert);
                p1 = PlateLine.GetIntersection(pl1VertLine, pl2);
                int LocRes = -1;
                if (p1 != null)
                {
                    LocRes = PlateLine.LocRelation(pl2, p1);
                    if (LocRes == 0)
                    {
                        return (pl1.StartPoint - p1).Length;
                    }
                }
                if (LocRes != 0)
                {
                    p1 = PlateLine.GetIntersection(pl2VertLine, pl1);
                    LocRes = PlateLine.LocRelation(pl1, p1);
                    if (LocRes == 0)
                    {
                        return (pl2.StartPoint - p1).Length;
                    }
                }
                return -1;
            }
            return -1;
        }
        /// <summary>
        /// 获取pl1、pl2各自最近的端点和梁垂直且相交的交点
        /// </summary>
        /// <param name="pl1"></param>
        /// <param name="pl2"></param>
        /// <returns></returns>
        public static Point GetVertJoint(PlateLine pl1, PlateLine pl2)
        {
            // Returns the foot on pl1's infinite line of pl2's endpoint nearest to pl1, or null
            // when GetIntersection gives none. pl1's own nearest index is not used.
            int[] res1 = PlateLine.GetNearPoint(pl1, pl2);
            Point p1;
            if (res1[1] == 1)
            {
                Point Pvert = Point.GetVertVector(pl1.Vector);
                PlateLine pl2VertLine = new PlateLine(pl2.EndP, pl2.EndP + Pvert);
                p1 = PlateLine.GetIntersection(pl2VertLine, pl1);
            }
            else
            {
                Point Pvert = Point.GetVertVector(pl1.Vector);
                PlateLine pl2VertLine = new PlateLine(pl2.StartPoint, pl2.StartPoint + Pvert);
                p1 = PlateLine.GetIntersection(pl2VertLine, pl1);
            }
            return p1;
        }
        /// <summary>
        /// 判断一个点是否在多边形内
        /// </summary>
        /// <param name="OutP"></param>
        /// <param name="CheckP"></param>
        /// <returns></returns>
        public static bool IsPointInPolygon(Point[] OutP, Point checkP)
        {
            // Null input gives false rather than an error.
            if (OutP == null || checkP == null)
            {
                return false;
            }
            //转换为线数组
            PlateLine[] tempPlineArr = new PlateLine[OutP.Length];
            // The vertices are joined into a closed loop; the last edge runs from the final vertex
            // back to the first.
            for (int i = 0; i < OutP.Length; i++)
            {
                int index = i + 1;
                if (i == OutP.Length - 1)
                {
                    index = 0;
                }
                tempPlineArr[i] = new PlateLine(OutP[i], OutP[index]);
            }
            // Only a strict inside result counts: a point on the boundary (0) or outside (1) gives
            // false. An empty array leaves no vertices, so the result is false.
            if (RelationWithOutLine(tempPlineArr, checkP) == -1)
            {
                return true;
            }
            return false;
        }
        public static bool IfPtInPolygon(Point Pt, List<Point> polygonPt)
        {
            // An even-odd ray test toward +x. Each edge from vertex j to vertex i toggles the flag
            // when the point's y lies in the edge's half-open y span and the point lies on the
            // side of the edge the cross products require; no division is needed. An empty list
            // returns false.
            bool flag = false;
            int count = polygonPt.Count;
            Point tempPt, tempPt_last;
            for (int i = 0, j = count - 1; i < count; i++)
            {
                tempPt = polygonPt[i];
                tempPt_last = polygonPt[j];
                // Example: square (0,0),(10,0),(10,10),(0,10) and point (5,5): only the edge from
                // (10,0) to (10,10) toggles, since (5-10)*0 = 0 < (5-10)*(0-10) = 50, so the
                // result is true. For (15,5) that test gives 0 < -50, false, and no edge toggles.
                if (Pt.y < tempPt_last.y)
                {
                    if (tempPt.y <= Pt.y && (Pt.y - tempPt.y) * (tempPt_last.x - tempPt.x) > (Pt.x - tempPt.x) * (tempPt_last.y - tempPt.y))
                        flag = !flag;
                }
                else if (Pt.y < tempPt.y && (Pt.y - tempPt.y) * (tempPt_last.x - tempPt.x) < (Pt.x - tempPt.x) * (tempPt_last.y - tempPt.y))
                    flag = !flag;
                // j trails i, and it starts at the last vertex, so the closing edge is included.
                j = i;
            }
            return flag;
        }
        /// <summary>
        /// 判断一个点在空间多边形的哪侧
        /// </summary>
        /// <param name="OutLine"></param>
        /// <param name="CheckP"></param>
        public static int RelationWithOutLine(PlateLine[] OutLine, Point CheckP, double ErrorMerge = 0.03280839895013123, double DisMerge = 0.003,double LengthMerge=0.03280839895013123)
        {
            // Returns -2 for null input, 0 on an edge, -1 inside and 1 outside.
            if (OutLine == null || CheckP == null)
            {
                return -2;
            }
            // The caller's line objects are changed here: every StartPoint and EndP gets z = 0.
            for (int i = 0; i < OutLine.Length; i++)
            {
                OutLine[i].StartPoint.z = 0;
                OutLine[i].EndP.z = 0;
            }
            Point p1 = new Point(CheckP);
            p1.z = 0;
            // A point counts as on an edge when Relation puts it on the line within LengthMerge,
            // or within the cross tolerance DisMerge, and LocRelation puts it within the edge's
            // span.
            for (int i = 0; i < OutLine.Length; i++)
            {
                //第一步，判断点是否在线上
                if (PlateLine.Relation(OutLine[i], p1, DisMerge, LengthMerge) == 0 && PlateLine.LocRelation(OutLine[i], p1, LengthMerge) == 0)
                {
                    return 0;
                }
            }
            //第二步，转化点集
            List<Point> PList = new List<Point>();
            // Vertices come from each line's start; the last line's end is added only when it is
            // more than 1.0 from the first vertex, so a closed loop does not repeat its first
            // point.
            for (int i = 0; i < OutLine.Length; i++)
            {
                PList.Add(OutLine[i].StartPoint);
                if (i == OutLine.Length - 1 && !OutLine[i].EndP.IsSame(PList[0], 1.0))
                {
                    PList.Add(OutLine[i].EndP);
                }
            }
            //第三步，判断点是否在多边形内部
            if (PlateLine.IfPtInPolygon(p1, PList))
            {
                return -1;
            }
            return 1;
        }
        /// <summary>
        /// 获取偏移线条
        /// </summary>
        /// <param name="LineArr"></param>
        /// <param name="Offset"></param>
        /// <returns></returns>
        public static PlateLine[] GetLocOutLine(PlateLine[] LineArr, double Offset = 1.6404199475065617)
        {
            // Lines must be given in ring order around a polygon. Each line is shifted by Offset
            // to the side away from the polygon's interior, and neighbours are then joined at
            // their corners. Null or empty input gives null.
            if (LineArr == null || LineArr.Length == 0)
            {
                return null;
            }
            // The polygon is formed from each line's start point alone.
            Point[] LinePArr = new Point[LineArr.Length];
            for (int i = 0; i < LinePArr.Length; i++)
            {
                LinePArr[i] = new Point(LineArr[i].StartPoint);
            }
            PlateLine[] NewLLine = new PlateLine[LineArr.Length];
            for (int i = 0; i < NewLLine.Length; i++)
            {
                // The midpoint pushed by +Pvert*Offset is tested; if it lies inside, the line
                // moves by -Pvert*Offset instead, so every line moves outward.
                Point Pvert = Point.GetVertVector(LineArr[i].Vector);
                Point P1 = LineArr[i].MidP + Pvert * Offset;
                if (PlateLine.IsPointInPolygon(LinePArr, P1))
                {
                    NewLLine[i] = new PlateLine(LineArr[i].StartPoint - Pvert * Offset, LineArr[i].EndP - Pvert * Offset);
                }
                else
                {
                    NewLLine[i] = new PlateLine(LineArr[i].StartPoint + Pvert * Offset, LineArr[i].EndP + Pvert * Offset);
                }
            }
            // Each line is joined to the next, and the last to the first, with a tolerance of 1.7
            // times the offset. The calls run in order and change elements in place, so element 0
            // is adjusted again by the final call after its join with element 1.
            for (int i = 0; i < NewLLine.Length; i++)
            {
                if (i < NewLLine.Length - 1)
                {
                    PlateLine.JointLine(ref NewLLine[i], ref NewLLine[i + 1], Offset * 1.7, 1e7);
                }
                else
                {
                    PlateLine.JointLine(ref NewLLine[i], ref NewLLine[0], Offset * 1.7, 1e7);
                }
            }
            return NewLLine;
        }
        /// <summary>
        /// 获取矩形边界线
        /// </summary>
        /// <param name="LineArr"></param>
        /// <param name="Offset"></param>
        /// <returns></returns>
        public static PlateLine[] GetRectOutLine(PlateLine[] LineArr, double Z = -1e7, double Offset = 1.9685039370078738)
        {
            // Needs at least one line; the first line seeds the bounds and, unless Z overrides it,
            // the level.
            if (LineArr == null)
            {
                return null;
            }
            PlateLine[] rectLine = new PlateLine[4];
            double minX, minY, maxX, maxY, z;
            minX = LineArr[0].StartPoint.x;
            minY = LineArr[0].StartPoint.y;
            maxX = LineArr[0].StartPoint.x;
            maxY = LineArr[0].StartPoint.y;
            z = LineArr[0].StartPoint.z;
            // A Z argument above -9999999 replaces the source z. With the default Z = -1e7, the
            // rectangle stays at the level of the first line.
            if (Z > -9999999)
            {
                z = Z;
            }
            // All endpoints, both starts and ends, widen the plan bounds.
            for (int i = 0; i < LineArr.Length; i++)
            {
                minX = minX < LineArr[i].StartPoint.x ? minX : LineArr[i].StartPoint.x;
                minX = minX < LineArr[i].EndP.x ? minX : LineArr[i].EndP.x;
                minY = minY < LineArr[i].StartPoint.y ? minY : LineArr[i].StartPoint.y;
                minY = minY < LineArr[i].EndP.y ? minY : LineArr[i].EndP.y;
                maxX = maxX > LineArr[i].StartPoint.x ? maxX : LineArr[i].StartPoint.x;
                maxX = maxX > LineArr[i].EndP.x ? maxX : LineArr[i].EndP.x;
                maxY = maxY > LineArr[i].StartPoint.y ? maxY : LineArr[i].StartPoint.y;
                maxY = maxY > LineArr[i].EndP.y ? maxY : LineArr[i].EndP.y;
            }
            // Example: one line (0,0)-(10,5) with Offset = 2 gives corners (-2,-2), (12,-2),
            // (12,7), (-2,7).
            minX = minX - Offset;
            minY = minY - Offset;
            maxX = maxX + Offset;
            maxY = maxY + Offset;
            Point[] rectPt = new Point[4];
            rectPt[0] = new Point(minX, minY, z);
            rectPt[1] = new Point(maxX, minY, z);
            rectPt[2] = new Point(maxX, maxY, z);
            rectPt[3] = new Point(minX, maxY, z);
            // Corners are listed counter-clockwise, and each edge runs from corner i back to
            // corner i-1, with edge 0 from corner 0 to corner 3. The four edges therefore trace
            // the rectangle clockwise.
            for (int i = rectPt.Length - 1; i >= 0; i--)
            {
                if (i == 0)
                {
                    rectLine[i] = new PlateLine(rectPt[i], rectPt[rectPt.Length - 1]);
                }
                else
                {
                    rectLine[i] = new PlateLine(rectPt[i], rectPt[i - 1]);
                }
            }
            return rectLine;
        }
    }
}
