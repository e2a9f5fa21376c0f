/*
 * Holds a double-precision 3D vector as a mutable struct and gives it arithmetic, geometry
 * helpers, swizzle views, text formatting and parsing. Every operation copies the struct by value,
 * so only the instance methods Normalize and the swizzle setters change the vector in place.
 * ToString writes the same pooled separator between components that Parse splits on through
 * delimiterChars, so text made by one is meant to be read by the other. Both use the invariant
 * culture, so the decimal mark does not depend on machine settings.
 */
using System;

public struct Vector32 {
	public double X;
	public double Y;
	public double Z;
	/// <summary>
	/// Static, so one delimiter set is shared by every vector and every Parse call.
	/// </summary>
	static char[] delimiterChars;
	public Vector32(double xi, double yi, double zi) { X = xi; Y = yi; Z = zi; }
	public Vector32(Vector32 init){ X = init.X; Y = init.Y; Z = init.Z; }
	/// <summary>
	/// Takes only X, Y and Z from the Vector42, so any further component it has is dropped.
	/// </summary>
	public Vector32(Vector42 init){ X = init.X; Y = init.Y; Z = init.Z; }
	public static Vector32 Zero() { return new Vector32(0.0, 0.0, 0.0); }
	/// <summary>
	/// Filled with negative infinity so that a running Max over any real point replaces it at once,
	/// for example as the starting upper corner of a bounding box.
	/// </summary>
	public static Vector32 NegativeInfinity() { return new Vector32(double.NegativeInfinity, double.NegativeInfinity, double.NegativeInfinity); }
	public static Vector32 PositiveInfinity() { return new Vector32(double.PositiveInfinity, double.PositiveInfinity, double.PositiveInfinity); }
	public static Vector32 NaN() { return new Vector32(double.NaN, double.NaN, double.NaN); }

	public override string ToString() {
		return X.ToString(Culture.Invariant) + StringPool.GetString(744417011) +
			Y.ToString(Culture.Invariant) + StringPool.GetString(744417011) +
			Z.ToString(Culture.Invariant);
	}
	public string ToFormattedString(string f) {
		return X.ToString(f, Culture.Invariant) + StringPool.GetString(744417011) +
			Y.ToString(f, Culture.Invariant) + StringPool.GetString(744417011) +
			Z.ToString(f, Culture.Invariant);
	}
	/// <summary>
	/// Each double is cast to float, so precision is lost and values beyond float range become
	/// infinity.
	/// </summary>
	public Vector3 ToFloatVector() {
		return new Vector3((float)this.X,(float)this.Y,(float)this.Z);
	}
	// Vector 2D parts
	[System.Runtime.Serialization.IgnoreDataMember]
	[Swizzle]
	public Point2D XY { get { return new Point2D(X, Y); } set { X = value.X; Y = value.Y; } }
	[System.Runtime.Serialization.IgnoreDataMember]
	[Swizzle]
	public Point2D XZ { get { return new Point2D(X, Z); } set { X = value.X; Z = value.Y; } }
	[System.Runtime.Serialization.IgnoreDataMember]
	[Swizzle]
	public Point2D YX { get { return new Point2D(Y, X); } set { Y = value.X; X = value.Y; } }
	[System.Runtime.Serialization.IgnoreDataMember]
	[Swizzle]
	public Point2D YZ { get { return new Point2D(Y, Z); } set { Y = value.X; Z = value.Y; } }
	[System.Runtime.Serialization.IgnoreDataMember]
	[Swizzle]
	public Point2D ZX { get { return new Point2D(Z, X); } set { Z = value.X; X = value.Y; } }
	[System.Runtime.Serialization.IgnoreDataMember]
	[Swizzle]
	public Point2D ZY { get { return new Point2D(Z, Y); } set { Z = value.X; Y = value.Y; } }
	[System.Runtime.Serialization.IgnoreDataMember]
	[Swizzle]
	public Point2D XX => new Point2D(X, X);
	[System.Runtime.Serialization.IgnoreDataMember]
	[Swizzle]
	public Point2D YY => new Point2D(Y, Y);
	[System.Runtime.Serialization.IgnoreDataMember]
	[Swizzle]
	public Point2D ZZ => new Point2D(Z, Z);

	// Vector 3D parts
	[System.Runtime.Serialization.IgnoreDataMember]
	[Swizzle]
	public Vector32 XYZ => new Vector32(X, Y, Z);
	[System.Runtime.Serialization.IgnoreDataMember]
	[Swizzle]
	public Vector32 XZY => new Vector32(X, Z, Y);
	[System.Runtime.Serialization.IgnoreDataMember]
	[Swizzle]
	public Vector32 YXZ => new Vector32(Y, X, Z);
	[System.Runtime.Serialization.IgnoreDataMember]
	[Swizzle]
	public Vector32 YZX => new Vector32(Y, Z, X);
	[System.Runtime.Serialization.IgnoreDataMember]
	[Swizzle]
	public Vector32 ZXY => new Vector32(Z, X, Y);
	[System.Runtime.Serialization.IgnoreDataMember]
	[Swizzle]
	public Vector32 ZYX => new Vector32(Z, Y, X);

	/// <summary>
	/// These repeat a component, so they have getters only.
	/// </summary>
	[System.Runtime.Serialization.IgnoreDataMember]
	[Swizzle]
	public Vector32 XXY => new Vector32(X, X, Y);
	[System.Runtime.Serialization.IgnoreDataMember]
	[Swizzle]
	public Vector32 XXZ => new Vector32(X, X, Z);
	[System.Runtime.Serialization.IgnoreDataMember]
	[Swizzle]
	public Vector32 XYX => new Vector32(X, Y, X);
	[System.Runtime.Serialization.IgnoreDataMember]
	[Swizzle]
	public Vector32 XYY => new Vector32(X, Y, Y);
	[System.Runtime.Serialization.IgnoreDataMember]
	[Swizzle]
	public Vector32 XZX => new Vector32(X, Z, X);
	[System.Runtime.Serialization.IgnoreDataMember]
	[Swizzle]
	public Vector32 XZZ => new Vector32(X, Z, Z);
	[System.Runtime.Serialization.IgnoreDataMember]
	[Swizzle]
	public Vector32 YXX => new Vector32(Y, X, X);
	[System.Runtime.Serialization.IgnoreDataMember]
	[Swizzle]
	public Vector32 YXY => new Vector32(Y, X, Y);
	[System.Runtime.Serialization.IgnoreDataMember]
	[Swizzle]
	public Vector32 YYX => new Vector32(Y, Y, X);
	[System.Runtime.Serialization.IgnoreDataMember]
	[Swizzle]
	public Vector32 YYZ => new Vector32(Y, Y, Z);
	[System.Runtime.Serialization.IgnoreDataMember]
	[Swizzle]
	public Vector32 YZY => new Vector32(Y, Z, Y);
	[System.Runtime.Serialization.IgnoreDataMember]
	[Swizzle]
	public Vector32 YZZ => new Vector32(Y, Z, Z);
	[System.Runtime.Serialization.IgnoreDataMember]
	[Swizzle]
	public Vector32 ZXX => new Vector32(Z, X, X);
	[System.Runtime.Serialization.IgnoreDataMember]
	[Swizzle]
	public Vector32 ZXZ => new Vector32(Z, X, Z);
	[System.Runtime.Serialization.IgnoreDataMember]
	[Swizzle]
	public Vector32 ZYY => new Vector32(Z, Y, Y);
	[System.Runtime.Serialization.IgnoreDataMember]
	[Swizzle]
	public Vector32 ZYZ => new Vector32(Z, Y, Z);
	[System.Runtime.Serialization.IgnoreDataMember]
	[Swizzle]
	public Vector32 ZZX => new Vector32(Z, Z, X);
	[System.Runtime.Serialization.IgnoreDataMember]
	[Swizzle]
	public Vector32 ZZY => new Vector32(Z, Z, Y);

	/// <summary>
	/// The result is component-wise: (1, 2, 3) + (4, 5, 6) gives (5, 7, 9).
	/// </summary>
	public static Vector32 operator +(Vector32 a, Vector32 b) { Vector32 r = a; r.X = r.X + b.X; return new Vector32(r.X, r.Y + b.Y, a.Z + b.Z); }
	public static Vector32 operator -(Vector32 a, Vector32 b) { Vector32 r = a; r.X = r.X - b.X; return new Vector32(r.X, r.Y - b.Y, a.Z - b.Z); }

	public static Vector32 operator -(Vector32 a) { return new Vector32(-a.X, -a.Y, -a.Z); }

	// scalar
	public static Vector32 operator +(Vector32 a, double b) { Vector32 r = a; r.X = r.X + b; return new Vector32(r.X, r.Y + b, a.Z + b); }
	/// <summary>
	/// Subtracts the same scalar from every component: (5, 5, 5) - 2 gives (3, 3, 3).
	/// </summary>
	public static Vector32 operator -(Vector32 a, double b) { Vector32 r = a; r.X = r.X - b; return new Vector32(r.X, r.Y - b, a.Z - b); }
	// mul
	public static Vector32 operator *(Vector32 a, double b) { Vector32 r = a; r.X = r.X * b; return new Vector32(r.X, r.Y * b, a.Z * b); }
	public static Vector32 operator *(double a, Vector32 b) { Vector32 r = b; r.X = r.X * a; return new Vector32(r.X, b.Y * a, b.Z * a); }
	// equality
	public override bool Equals(object obj) { return obj is Vector32 && this == (Vector32)obj; }
	/// <summary>
	/// Compares with ==, so a vector with a NaN component is never equal to anything, itself
	/// included.
	/// </summary>
	public static bool operator == (Vector32 a, Vector32 b) {if (a.X != b.X) return false; if (a.Y != b.Y) return false; return (a.Z == b.Z); }
	/// <summary>
	/// Any NaN component makes this true, matching the == operator above.
	/// </summary>
	public static bool operator != (Vector32 a, Vector32 b) {if (a.X != b.X) return true; if (a.Y != b.Y) return true; return (a.Z != b.Z); }
	public override int GetHashCode() { var hashCode = new int[3]; hashCode[0] = X.GetHashCode(); hashCode[1] = Y.GetHashCode(); hashCode[2] = Z.GetHashCode(); return HashUtilities.ComputeHash(hashCode); }
	public double LengthSquared() { return  X * X + Y * Y + Z * Z; }
	public double Length() { return Math.Sqrt(X * X + Y * Y + Z * Z); }
	/// <summary>
	/// Skips the square root, which is enough when only comparing distances.
	/// </summary>
	public double DistanceSquared(Vector32 e) { return (e - this).LengthSquared(); }
	public double Distance(Vector32 e) { return (e - this).Length(); }
	public double Dot(Vector32 v) { return X * v.X + Y * v.Y + Z * v.Z; }
	/// <summary>
	/// Standard right-handed cross product: Cross((1, 0, 0), (0, 1, 0)) gives (0, 0, 1).
	/// </summary>
	public static Vector32 Cross(Vector32 a, Vector32 b) {  return new Vector32( - a.Z * b.Y + a.Y * b.Z, a.Z * b.X - a.X * b.Z, - a.Y * b.X + a.X * b.Y ); }
	/// <summary>
	/// Writes into dst, so the caller can reuse one vector instead of getting a new one.
	/// </summary>
	public static void Cross(Vector32 a, Vector32 b, ref Vector32 dst) { dst.X = - a.Z * b.Y + a.Y * b.Z; dst.Y = a.Z * b.X - a.X * b.Z; dst.Z = - a.Y * b.X + a.X * b.Y; }
	public static double Dot(Vector32 a, Vector32 b){ return a.Dot(b); }
	/// <summary>
	/// A zero-length input gives (0, 0, 0) rather than NaN; (3, 0, 4) has length 5 and gives (0.6,
	/// 0, 0.8).
	/// </summary>
	public static Vector32 Normalized(Vector32 a){ var d = a.Length(); var n = (d==0.0)?0.0:1.0/d; return new Vector32(a.X * n, a.Y * n, a.Z * n); }
	/// <summary>
	/// Changes this vector and returns a copy. On a readonly field or a property result it only
	/// changes a temporary copy.
	/// </summary>
	public Vector32 Normalize() { var d = this.Length(); var n = (d==0.0)?0.0:1.0/d; X *= n; Y *= n; Z *= n; return this; }
	/// <summary>
	/// Checks X, then Y, then Z, and stops at the first component the predicate accepts.
	/// </summary>
	public bool AnyComponent(System.Func<double, bool> predicate) { if (predicate(this.X)) return true; if (predicate(this.Y)) return true; return predicate(this.Z); }
	public bool AllComponents(System.Func<double, bool> predicate) { if (!predicate(this.X)) return false; if (!predicate(this.Y)) return false; return predicate(this.Z); }
	/// <summary>
	/// by = 0 gives from and by = 1 gives to; by = 0.25 between (0, 0, 0) and (10, 0, 0) gives
	/// (2.5, 0, 0). Values outside 0 to 1 extrapolate.
	/// </summary>
	public static Vector32 Lerp(Vector32 from, Vector32 to, double by) { var invAmount = (1.0 - by); return from * invAmount + to * by; }
	// Component-wise comparison between two vectors
	public static Vector32 Min(Vector32 a, Vector32 b) {Vector32 r = a; r.X = Math.Min(r.X,b.X); return new Vector32(r.X, Math.Min(a.Y,b.Y), Math.Min(a.Z,b.Z)); }
	public static Vector32 Max(Vector32 a, Vector32 b) { Vector32 r = a; r.X = Math.Max(r.X,b.X); return new Vector32(r.X, Math.Max(a.Y,b.Y), Math.Max(a.Z,b.Z)); }
	/// <summary>
	/// Returns false if any one component is NaN or either infinity.
	/// </summary>
	public bool IsFinite() { var nn = double.IsNaN(X) || double.IsInfinity(X); var nnn=double.IsNaN(Y) || double.IsInfinity(Y); var nnnn = double.IsNaN(Z) || double.IsInfinity(Z); if (nn || nnn || nnnn) { return false; } return true;}
	// Vector from string
	public static Vector32 Parse(string value) {
		try {
			Vector32 result = default(Vector32);
			// Parts after the third are ignored.
			string[] coords = value.Split(delimiterChars);
			result.X = double.Parse(coords[0], Culture.Invariant);
			result.Y = double.Parse(coords[1], Culture.Invariant);
			result.Z = double.Parse(coords[2], Culture.Invariant);
			return result;
		} catch {};
		// Any failure, such as a null string, fewer than three parts or a part that is not a
		// number, ends up here. It is reported as an ArgumentException that quotes the input.
		throw new System.ArgumentException(StringPool.GetString(744478112) + value + StringPool.GetString(744477318));
	}
}
