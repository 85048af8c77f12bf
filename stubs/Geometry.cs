// Stand-in for the ZWCAD .NET API (geometry, colours, runtime): only the members that the plug-in calls.
using System;
using System.Collections.Generic;

namespace ZwSoft.ZwCAD.Geometry
{
	public struct Point3d
	{
		/// <summary>Points closer than this on every axis are the same point.</summary>
		private const double Tolerance = 1e-9;

		public double X { get; }
		public double Y { get; }
		public double Z { get; }

		public Point3d(double x, double y, double z)
		{
			X = x;
			Y = y;
			Z = z;
		}

		public double DistanceTo(Point3d point) => (this - point).Length;

		public static Vector3d operator -(Point3d a, Point3d b) => new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
		public static Point3d operator -(Point3d p, Vector3d v) => new Point3d(p.X - v.X, p.Y - v.Y, p.Z - v.Z);
		public static Point3d operator +(Point3d p, Vector3d v) => new Point3d(p.X + v.X, p.Y + v.Y, p.Z + v.Z);
		public static bool operator ==(Point3d a, Point3d b) => a.Equals(b);
		public static bool operator !=(Point3d a, Point3d b) => !a.Equals(b);

		/// <summary>
		/// Each axis is compared here against a fixed 1e-9, whereas the ZWCAD Point3d compares
		/// points using the adjustable global tolerance in Tolerance.Global.
		/// </summary>
		public override bool Equals(object obj) => obj is Point3d p && Math.Abs(X - p.X) < Tolerance && Math.Abs(Y - p.Y) < Tolerance && Math.Abs(Z - p.Z) < Tolerance;
		// Equality has a tolerance, so all points hash alike.
		public override int GetHashCode() => 0;
		public override string ToString() => FormattableString.Invariant($"({X},{Y},{Z})");
	}

	public struct Point2d
	{
		public double X { get; }
		public double Y { get; }

		public Point2d(double x, double y)
		{
			X = x;
			Y = y;
		}
	}

	public struct Vector3d
	{
		public double X { get; }
		public double Y { get; }
		public double Z { get; }

		public Vector3d(double x, double y, double z)
		{
			X = x;
			Y = y;
			Z = z;
		}

		public double Length => Math.Sqrt(X * X + Y * Y + Z * Z);
		public Vector3d GetNormal() => this * (1 / Length);
		public static Vector3d operator *(Vector3d v, double factor) => new Vector3d(v.X * factor, v.Y * factor, v.Z * factor);
	}

	public struct Vector2d
	{
		public double X { get; }
		public double Y { get; }

		public Vector2d(double x, double y)
		{
			X = x;
			Y = y;
		}
	}

	public struct CoordinateSystem3d
	{
		public Point3d Origin { get; }
		public Vector3d Xaxis { get; }
		public Vector3d Yaxis { get; }

		public CoordinateSystem3d(Point3d origin, Vector3d xAxis, Vector3d yAxis)
		{
			Origin = origin;
			Xaxis = xAxis;
			Yaxis = yAxis;
		}
	}

	public class Point3dCollection : List<Point3d>
	{
	}
}

namespace ZwSoft.ZwCAD.Colors
{
	public class Color
	{
		public System.Drawing.Color ColorValue { get; private set; }

		public static Color FromRgb(byte red, byte green, byte blue) => new Color { ColorValue = System.Drawing.Color.FromArgb(red, green, blue) };
	}
}

namespace ZwSoft.ZwCAD.Runtime
{
	public enum ErrorStatus
	{
		OK,
		NotAuthorized
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class CommandMethodAttribute : Attribute
	{
		public string GlobalName { get; }

		public CommandMethodAttribute(string globalName)
		{
			GlobalName = globalName;
		}
	}
}
