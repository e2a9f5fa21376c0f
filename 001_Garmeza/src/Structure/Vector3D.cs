/*
 * A mutable three-component double vector value type that supplies arithmetic operators, length,
 * dot and cross products, normalization, component-wise min, max and interpolation, and
 * conversions to other vector types. Swizzle properties read the components in any order and pack
 * them into new two- or three-component vectors. ToString and ToString2 join the components with a
 * looked-up separator string, and Parse splits text on the Separators characters to read them
 * back. Because it is a struct, every member that writes X, Y or Z changes only the copy it is
 * called on.
 */
using System;
using System.Runtime.Serialization;

public struct 
Vector3D
{
   public double X;
   public double Y;
   public double Z;
   /// <summary>
   /// Characters Parse splits its input on; only the first three pieces are read.
   /// </summary>
   private static char[] Separators;
   public Vector3D(double x,double y,double z)
   {
      X=x;
      Y=y;
      Z=z;
   }
   public Vector3D(Vector3D other) { X=other.X;Y=other.Y;Z=other.Z; }
   /// <summary>
   /// Only X, Y and Z of the source are read, so any further component it carries is dropped.
   /// </summary>
   public Vector3D(Vector4 vector) { X=vector.X;Y=vector.Y;Z=vector.Z; }
   public static Vector3D Zero() { return new Vector3D(0,0,0); }
   /// <summary>
   /// Every component is negative infinity, so Max(MinValue(), p) returns p unchanged for any
   /// finite p.
   /// </summary>
   public static Vector3D MinValue() { return new Vector3D(double.NegativeInfinity,double.NegativeInfinity,double.NegativeInfinity); }
   /// <summary>
   /// Every component is positive infinity, so Min(MaxValue(), p) returns p unchanged for any
   /// finite p.
   /// </summary>
   public static Vector3D MaxValue() { return new Vector3D(double.PositiveInfinity,double.PositiveInfinity,double.PositiveInfinity); }
   public static Vector3D NaN() { return new Vector3D(Double.NaN,Double.NaN,Double.NaN); }
   public override string ToString()
   {
      // Builds X, separator, Y, separator, Z in one array so that a single Concat call produces
      // the result.
      string[] parts=new string[5];
      parts[0] = X.ToString(NumberFormats.Invariant);
      parts[1] = ResourceStrings.LookupString(-337367599);
      parts[2] = Y.ToString(NumberFormats.Invariant);
      parts[3] = ResourceStrings.LookupString(-337367599);
      parts[4] = Z.ToString(NumberFormats.Invariant);
      return string.Concat(parts);
   }
   public string ToString2(string format)
   {
      string[] parts=new string[5];
      parts[0] = X.ToString(format,NumberFormats.Invariant);
      parts[1] = ResourceStrings.LookupString(-337367599);
      parts[2] = Y.ToString(format,NumberFormats.Invariant);
      parts[3] = ResourceStrings.LookupString(-337367599);
      parts[4] = Z.ToString(format,NumberFormats.Invariant);
      return string.Concat(parts);
   }
   /// <summary>
   /// Each cast to float loses precision, and a magnitude beyond the float range becomes infinity.
   /// </summary>
   public Vector32 ToSingleVector() { return new Vector32((float)this.X, (float)this.Y, (float)this.Z); }
   
   [IgnoreDataMember]
   [Swizzle]
   public Vector2D XY
   {
      get { return new Vector2D(X,Y); }
      // Setters write into this struct, so they take effect only on a variable or field, never on
      // a returned copy.
      set { X=value.X;Y=value.Y; }
   }
   [IgnoreDataMember]
   [Swizzle]
   public Vector2D XZ
   {
      get { return new Vector2D(X,Z); }
      // The second component of the assigned value goes to Z, not Y.
      set { X=value.X;Z=value.Y; }
   }
   [IgnoreDataMember]
   [Swizzle]
   public Vector2D YX
   {
      get { return new Vector2D(Y,X); }
      set { Y=value.X;X=value.Y; }
   }
   [IgnoreDataMember]
   [Swizzle]
   public Vector2D YZ
   {
      get { return new Vector2D(Y,Z); }
      set { Y=value.X;Z=value.Y; }
   }
   [IgnoreDataMember]
   [Swizzle]
   public Vector2D ZX
   {
      get { return new Vector2D(Z,X); }
      set { Z=value.X;X=value.Y; }
   }
   [IgnoreDataMember]
   [Swizzle]
   public Vector2D ZY
   {
      get { return new Vector2D(Z,Y); }
      set { Z=value.X;Y=value.Y; }
   }
   /// <summary>
   /// The repeated-component swizzles have no setter, because one component cannot take two values.
   /// </summary>
   [IgnoreDataMember]
   [Swizzle]
   public Vector2D XX
   {
      get { return new Vector2D(X,X); }
   }
   [IgnoreDataMember]
   [Swizzle]
   public Vector2D YY
   {
      get { return new Vector2D(Y,Y); }
   }
   [IgnoreDataMember]
   [Swizzle]
   public Vector2D ZZ
   {
      get { return new Vector2D(Z,Z); }
   }
   [IgnoreDataMember]
   [Swizzle]
   public Vector3D XYZ
   {
      get { return new Vector3D(X,Y,Z); }
   }
   [IgnoreDataMember]
   [Swizzle]
   public Vector3D XZY
   {
      get { return new Vector3D(X,Z,Y); }
   }
   [IgnoreDataMember]
   [Swizzle]
   public Vector3D YZX
   {
      get { return new Vector3D(Y,Z,X); }
   }
   [IgnoreDataMember]
   [Swizzle]
   public Vector3D YXZ
   {
      get { return new Vector3D(Y,X,Z); }
   }
   [IgnoreDataMember]
   [Swizzle]
   public Vector3D ZXY
   {
      get { return new Vector3D(Z,X,Y); }
   }
   [IgnoreDataMember]
   [Swizzle]
   public Vector3D ZYX
   {
      get { return new Vector3D(Z,Y,X); }
   }
   [IgnoreDataMember]
   [Swizzle]
   public Vector3D XXY
   {
      get { return new Vector3D(X,X,Y); }
   }
   [IgnoreDataMember]
   [Swizzle]
   public Vector3D XYX
   {
      get { return new Vector3D(X,Y,X); }
   }
   [IgnoreDataMember]
   [Swizzle]
   public Vector3D YXX
   {
      get { return new Vector3D(Y,X,X); }
   }
   [IgnoreDataMember]
   [Swizzle]
   public Vector3D XXZ
   {
      get { return new Vector3D(X,X,Z); }
   }
   [IgnoreDataMember]
   [Swizzle]
   public Vector3D XZX
   {
      get { return new Vector3D(X,Z,X); }
   }
   [IgnoreDataMember]
   [Swizzle]
   public Vector3D ZXX
   {
      get { return new Vector3D(Z,X,X); }
   }
   [IgnoreDataMember]
   [Swizzle]
   public Vector3D YYX
   {
      get { return new Vector3D(Y,Y,X); }
   }
   [IgnoreDataMember]
   [Swizzle]
   public Vector3D YXY
   {
      get { return new Vector3D(Y,X,Y); }
   }
   [IgnoreDataMember]
   [Swizzle]
   public Vector3D XYY
   {
      get { return new Vector3D(X,Y,Y); }
   }
   [IgnoreDataMember]
   [Swizzle]
   public Vector3D YYZ
   {
      get { return new Vector3D(Y,Y,Z); }
   }
   [IgnoreDataMember]
   [Swizzle]
   public Vector3D YZY
   {
      get { return new Vector3D(Y,Z,Y); }
   }
   [IgnoreDataMember]
   [Swizzle]
   public Vector3D ZYY
   {
      get { return new Vector3D(Z,Y,Y); }
   }
   [IgnoreDataMember]
   [Swizzle]
   public Vector3D ZZX
   {
      get { return new Vector3D(Z,Z,X); }
   }
   [IgnoreDataMember]
   [Swizzle]
   public Vector3D ZXZ
   {
      get { return new Vector3D(Z,X,Z); }
   }
   [IgnoreDataMember]
   [Swizzle]
   public Vector3D XZZ
   {
      get { return new Vector3D(X,Z,Z); }
   }
   [IgnoreDataMember]
   [Swizzle]
   public Vector3D ZZY
   {
      get { return new Vector3D(Z,Z,Y); }
   }
   [IgnoreDataMember]
   [Swizzle]
   public Vector3D ZYZ
   {
      get { return new Vector3D(Z,Y,Z); }
   }
   [IgnoreDataMember]
   [Swizzle]
   public Vector3D YZZ
   {
      get { return new Vector3D(Y,Z,Z); }
   }
   public static Vector3D operator+(Vector3D left,Vector3D right) { return new Vector3D(left.X+right.X,left.Y+right.Y,left.Z+right.Z); }
   public static Vector3D operator-(Vector3D left,Vector3D right) { return new Vector3D(left.X-right.X,left.Y-right.Y,left.Z-right.Z); }
   public static Vector3D operator-(Vector3D vector) { return new Vector3D(-vector.X,-vector.Y,-vector.Z); }
   /// <summary>
   /// Adds the scalar to every component; for example (1,2,3) + 1 gives (2,3,4).
   /// </summary>
   public static Vector3D operator+(Vector3D vector,double scalar) { return new Vector3D(vector.X+scalar,vector.Y+scalar,vector.Z+scalar); }
   public static Vector3D operator-(Vector3D vector,double scalar) { return new Vector3D(vector.X-scalar,vector.Y-scalar,vector.Z-scalar); }
   public static Vector3D operator*(Vector3D vector,double scalar) { return new Vector3D(vector.X*scalar,vector.Y*scalar,vector.Z*scalar); }
   public static Vector3D operator*(double scalar,Vector3D vector) { return new Vector3D(vector.X*scalar,vector.Y*scalar,vector.Z*scalar); }
   /// <summary>
   /// Delegates to ==, which compares doubles with IEEE rules, so a vector with a NaN component is
   /// unequal to every vector, itself included.
   /// </summary>
   public override bool Equals(object obj) { return (obj is Vector3D)&&this==(Vector3D)obj; }
   public static bool operator==(Vector3D left,Vector3D right) { return left.X==right.X&&left.Y==right.Y&&left.Z==right.Z; }
   /// <summary>
   /// Negation of == component by component: true if any component differs.
   /// </summary>
   public static bool operator!=(Vector3D left,Vector3D right) { return left.X!=right.X||left.Y!=right.Y||!(left.Z==right.Z); }
   
   public override int GetHashCode()
   {
      // Hashes of the three components are combined in X, Y, Z order, so vectors with the same
      // components in a different order need not share a hash.
      int[] hashes=new int[3];
      hashes[0] = X.GetHashCode();
      hashes[1] = Y.GetHashCode();
      hashes[2] = Z.GetHashCode();
      return HashCombiner.Combine(hashes);
   }
   
   public double LengthSquared() { return X*X+Y*Y+Z*Z; }
   public double Length() { return Math.Sqrt(X*X+Y*Y+Z*Z); }
   /// <summary>
   /// Avoids the square root that Distance takes, so it is the cheaper choice when only comparing
   /// distances.
   /// </summary>
   public double DistanceSquared(Vector3D other) { return (other-this).LengthSquared(); }
   public double Distance(Vector3D other) { return (other-this).Length(); }
   public double Dot(Vector3D other) { return X*other.X+Y*other.Y+Z*other.Z; }
   /// <summary>
   /// Standard right-handed cross product; for example Cross((1,0,0),(0,1,0)) gives (0,0,1).
   /// </summary>
   public static Vector3D Cross(Vector3D left,Vector3D right) { return new Vector3D(-left.Z*right.Y+left.Y*right.Z,left.Z*right.X-left.X*right.Z,-left.Y*right.X+left.X*right.Y); }
   /// <summary>
   /// Same formula as Cross but writes into the caller's variable instead of building a new vector.
   /// Every component is computed from left and right before it is stored.
   /// </summary>
   public static void CrossInto(Vector3D left,Vector3D right,ref Vector3D result)
   {
      result.X=-left.Z*right.Y+left.Y*right.Z;
      result.Y=left.Z*right.X-left.X*right.Z;
      result.Z=-left.Y*right.X+left.X*right.Y;
   }
   public static double Dot(Vector3D left,Vector3D right) { return left.Dot(right); }
   public static Vector3D Normalized(Vector3D vector)
   {
      double length=vector.Length();
      // A zero-length vector gets factor 0 and comes back as (0,0,0) instead of dividing by zero
      // into NaN.
      double factor=length==0?0:1/length;
      return new Vector3D(vector.X*factor,vector.Y*factor,vector.Z*factor);
   }
   /// <summary>
   /// Unlike the static Normalized, this rescales the vector in place and then returns a copy of
   /// the result; for example (3,0,4) has length 5 and becomes (0.6,0,0.8).
   /// </summary>
   public Vector3D Normalize()
   {
      double length=Length();
      double factor=length==0?0:1/length;
      X*=factor;Y*=factor;Z*=factor;
      return this;
   }
   public bool Any(Func<double,bool> predicate)
   {
      // Stops at the first component that satisfies the predicate, so later components may not be
      // passed to it.
      return predicate(X)||predicate(Y)||predicate(Z);
   }
   public bool All(Func<double,bool> predicate)
   {
      // Stops at the first component that fails the predicate.
      return predicate(X)&&predicate(Y)&&predicate(Z);
   }
   public static Vector3D Lerp(Vector3D from,Vector3D to,double amount)
   {
      // Amount is not clamped: from (0,0,0) to (10,20,30) at 0.25 gives (2.5,5,7.5), and an amount
      // of 2 extrapolates to (20,40,60).
      return from*(1-amount)+to*amount;
   }
   public static Vector3D Min(Vector3D left,Vector3D right)
   {
      // Component-wise, so the result can mix components of both inputs; for example
      // Min((1,5,0),(2,3,4)) gives (1,3,0).
      return new Vector3D(Math.Min(left.X,right.X),Math.Min(left.Y,right.Y),Math.Min(left.Z,right.Z));
   }
   public static Vector3D Max(Vector3D left,Vector3D right)
   {
      return new Vector3D(Math.Max(left.X,right.X),Math.Max(left.Y,right.Y),Math.Max(left.Z,right.Z));
   }
   /// <summary>
   /// Returns false as soon as any component is NaN or either infinity, so MinValue, MaxValue and
   /// NaN all fail this test.
   /// </summary>
   public bool IsFinite()
   {
      if (double.IsNaN(X)||double.IsInfinity(X))
      {
         return false;
      }
      if (double.IsNaN(Y)||double.IsInfinity(Y))
      {
         return false;
      }
      if (double.IsNaN(Z)||double.IsInfinity(Z))
      {
         return false;
      }
      return true;
   }
   public static Vector3D Parse(string text)
   {
      string[] parts;
      try
      {
         Vector3D result=new Vector3D();
         // Pieces after the third are ignored. Fewer than three pieces, null text or an unparsable
         // number all throw inside the try.
         parts=text.Split(Separators);
         result.X=double.Parse(parts[0],NumberFormats.Invariant);
         result.Y=double.Parse(parts[1],NumberFormats.Invariant);
         result.Z=double.Parse(parts[2],NumberFormats.Invariant);
         return result;
      }
      catch
      {
      }
      // Every failure in the try block is turned into an ArgumentException whose message includes
      // the rejected text.
      throw new ArgumentException(ResourceStrings.LookupString(-337305939)+text+ResourceStrings.LookupString(-337307305));
   }
}
