/*
 * Represents a point or vector in 3D with double coordinates and arithmetic operators. Static
 * helpers normalize vectors, take cross products, test for parallel directions and build a
 * horizontal perpendicular, and instance methods test whether two points coincide in plan. The
 * integer count fields are set only by callers, and the copy constructor does not copy them.
 */
using System;

namespace TORLAREL
{
	public class Point
	{
		public Point()
		{
		}

		public Point(double x1, double y1, double z1)
		{
			this.x = x1;
			this.y = y1;
			this.z = z1;
		}

		public Point(Point p1)
		{
			this.x = p1.x;
			this.y = p1.y;
			this.z = p1.z;
		}

		public static Point operator +(Point p1, Point p2)
		{
			return new Point(p1.x + p2.x, p1.y + p2.y, p1.z + p2.z);
		}

		public static Point operator -(Point p1, Point p2)
		{
			return new Point(p1.x - p2.x, p1.y - p2.y, p1.z - p2.z);
		}

		public static Point operator /(Point p1, double tempd)
		{
			return new Point(p1.x / tempd, p1.y / tempd, p1.z / tempd);
		}

		public static Point operator *(Point p1, double tempd)
		{
			return new Point(p1.x * tempd, p1.y * tempd, p1.z * tempd);
		}

		public static double operator *(Point p1, Point p2)
		{
			// Returns the cosine of the angle, not the raw dot product. The exact lengths are
			// used, since the truncated Length is 0 for a vector shorter than 1.
			return (p1.x * p2.x + p1.y * p2.y + p1.z * p2.z) / (Norm(p1) * Norm(p2));
		}

		private static double Norm(Point p)
		{
			return Math.Sqrt(p.x * p.x + p.y * p.y + p.z * p.z);
		}

		/// <summary>
		/// Truncates toward zero, so a length of 249.9 reads as 249.
		/// </summary>
		public int Length
		{
			get
			{
				return (int)Math.Sqrt(this.x * this.x + this.y * this.y + this.z * this.z);
			}
		}

		/// <summary>
		/// Only x and y are compared, each of which must be strictly within ErrorMerge; z is
		/// ignored.
		/// </summary>
		public bool IsSame(Point p2, double ErrorMerge = 30.0)
		{
			return Math.Abs(this.x - p2.x) < ErrorMerge && Math.Abs(this.y - p2.y) < ErrorMerge;
		}

		public override string ToString()
		{
			return "(" + this.x.ToString() + "," + this.y.ToString() + "," + this.z.ToString() + ")";
		}

		/// <summary>
		/// A zero-length vector counts as parallel, and the absolute value makes opposite
		/// directions parallel too.
		/// </summary>
		public static bool IsParallel(Point p1, Point p2)
		{
			double dot = p1.x * p2.x + p1.y * p2.y + p1.z * p2.z;
			double lengths = Norm(p1) * Norm(p2);
			return lengths == 0.0 || Math.Abs(dot / lengths) > 0.99;
		}

		/// <summary>
		/// A zero vector gives NaN in every component, since each one is 0 divided by 0.
		/// </summary>
		public static void GetNormalizedVector(ref Point vector)
		{
			double vx = vector.x;
			double vy = vector.y;
			double vz = vector.z;
			double val = vx / Math.Sqrt(Math.Pow(vx, 2.0) + Math.Pow(vy, 2.0) + Math.Pow(vz, 2.0));
			double val2 = vy / Math.Sqrt(Math.Pow(vx, 2.0) + Math.Pow(vy, 2.0) + Math.Pow(vz, 2.0));
			double val3 = vz / Math.Sqrt(Math.Pow(vx, 2.0) + Math.Pow(vy, 2.0) + Math.Pow(vz, 2.0));
			vector = new Point(val, val2, val3);
		}

		public static Point CrossProduct(Point vect1, Point vect2)
		{
			double cx = vect1.y * vect2.z - vect1.z * vect2.y;
			double cy = vect1.z * vect2.x - vect1.x * vect2.z;
			double cz = vect1.x * vect2.y - vect1.y * vect2.x;
			return new Point(cx, cy, cz);
		}

		/// <summary>
		/// Sets z of the caller's object to 0. Returns a unit vector in the XY plane at right
		/// angles to the input, turned so that its cross term with the input is not positive: input
		/// (1,0,5) first gives (0,-1,0), which is then flipped to (0,1,0).
		/// </summary>
		public static Point GetVertVector(Point vector1)
		{
			vector1.z = 0.0;
			Point vector2 = vector1;
			Point.GetNormalizedVector(ref vector2);
			Point point;
			if (Math.Abs(vector2.x) < 0.001)
			{
				point = new Point(-1.0, 0.0, 0.0);
			}
			else if (Math.Abs(vector2.y) < 0.001)
			{
				point = new Point(0.0, -1.0, 0.0);
			}
			else
			{
				point = new Point(1.0, -vector2.x / vector2.y, 0.0);
				Point.GetNormalizedVector(ref point);
			}
			if (Math.Abs(vector1.z) < 0.001 && point.x * vector1.y - point.y * vector1.x > 0.0)
			{
				point.x *= -1.0;
				point.y *= -1.0;
			}
			return point;
		}

		/// <summary>
		/// Fails only when p1 lies more than Merge_z above this point, so a p1 far below still
		/// passes. The plan distance is truncated by Length before the strict comparison, so 249.9
		/// merges at the default 250 while 250.5 does not.
		/// </summary>
		public bool IsMerge(Point p1, double MergeLength = 250.0, double Merge_z = 200.0)
		{
			if (p1 == null || this == null)
			{
				return false;
			}
			if (p1.z - this.z > Merge_z)
			{
				return false;
			}
			if (new Point(p1.x - this.x, p1.y - this.y, 0.0).Length < MergeLength)
			{
				return true;
			}
			return false;
		}

		public double x;

		public double y;

		public double z;

		public int BeamNum;

		public int ColumnNum;

		public int BraceNum;

		public int WallNum = 0;

		public int WallBeamNum = 0;
	}
}
