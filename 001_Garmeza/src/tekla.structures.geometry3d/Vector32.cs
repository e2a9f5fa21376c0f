#region
using System;
#endregion

/// <summary>
/// Represents a point. (Represents x, y, and z co-ordinates.)
/// </summary>
public struct Vector32
{
  #region
  public Single X;
  public Single Y;
  public Single Z;
  private static char[] Separators;
  #endregion fields

  #region constructors

  /// <summary>
  /// Constructor
  /// </summary>
  /// .
  /// <param name="x">Initial point's x co-ordinate.</param>
  /// .
  /// <param name="y">Initial point's y co-ordinate.</param>
  /// .
  /// <param name="z">Initial point's z co-ordinate.</param>
  public Vector32(Single x, Single y, Single z)
  {
    this.X = x;
    this.Y = y;
    this.Z = z;
  }

  /// <summary>
  /// Creates a 3D point from a 2D point and a z co-ordinate.
  /// </summary>
  /// .
  /// <param name="xy">A 2D point.</param>
  /// .
  /// <param name="z">The z co-ordinate of the new 3D point.</param>
  public Vector32(Float2 xy, Single z)
  {
    this.X = xy.X;
    this.Y = xy.Y;
    this.Z = z;
  }

  /// <summary>
  /// Initializes point to 0,0,0.
  /// </summary>
  /// .
  /// <returns>Returns 3D point.</returns>
  public static Vector32 Zero()
  {
    return new Vector32(0.0f, 0.0f, 0.0f);
  }
  #endregion

  #region methods

  #region string conversion

  /// <summary>
  /// ToString method.
  /// Provides point x, y, and z co-ordinates in string format.
  /// </summary>
  /// <returns>.
  /// Returns a string of format "x y z"
  /// </returns>
  public override string ToString()
  {
    return X.ToString(NumberFormats.Invariant)
      + ResourceStrings.LookupString(-337367599) + Y.ToString(NumberFormats.Invariant)
      + ResourceStrings.LookupString(-337367599) + Z.ToString(NumberFormats.Invariant);
  }

  /// <summary>
  /// Formatted string method.
  /// Provides point x, y, and z co-ordinates in string format.
  /// </summary>
  /// .
  /// <param name="format">
  /// A format string, in the same format as System.Single.ToString(string format).
  /// </param>
  /// <returns>Returns a string of format "x y z"</returns>
  public string ToFormattedString(string format)
  {
    return X.ToString(format, NumberFormats.Invariant)
                    + ResourceStrings.LookupString(-337367599) + Y.ToString(format, NumberFormats.Invariant)
                    + ResourceStrings.LookupString(-337367599) + Z.ToString(format, NumberFormats.Invariant);
  }

  #endregion

  #region conversion
  /// <summary>
  /// A conversion method.
  /// Provides a double precision representation of the point.
  /// </summary>
  /// .
  /// <returns>Returns a double precision 3D vector.</returns>
  public Vector3D ToDoubleVector3()
  {
    return new Vector3D(this.X, this.Y, this.Z);
  }
  #endregion

  #region gets and sets

  /// .
  /// <summary>
  /// Provides access to the Vector32 as a float array. 
  /// </summary>
  /// .
  /// <param name="index">
  /// Integer that determines which coordinate (X, Y or Z) to access.
  /// </param>
  /// .
  /// <returns>X when index == 0, Y when index == 1 and Z when index == 2.</returns>
  public float this[int index]
  {
    get
    {
      switch (index)
      {
        case 0:
          return this.X;
        case 1:
          return this.Y;
        case 2:
          return this.Z;
        default:
          throw new System.ArgumentOutOfRangeException(ResourceStrings.LookupString(-337307257));
      }
    }
    set
    {
      switch (index)
      {
        case 0:
          this.X = value;
          return;
        case 1:
          this.Y = value;
          return;
        case 2:
          this.Z = value;
          return;
        default:
          throw new System.ArgumentOutOfRangeException(ResourceStrings.LookupString(-337307142));
      }
    }
  }

  /// .
  /// <summary>
  /// Access current 3D point as a 2D point, using X and Y ordinates.
  /// </summary>
  /// .
  /// <value>Gets/Sets X and Y ordinates of current 3D point.</value> 
  [Swizzle]
  public Float2 XY
  {
    get
    {
      return new Float2(this.X, this.Y);
    }
    set
    {
      this.X = value.X;
      this.Y = value.Y;
    }
  }

  /// .
  /// <summary>
  /// Access current 3D point as a 2D point, using X and Z ordinates.
  /// </summary>
  /// .
  /// <value>Get/ Set X and Z ordinates of current 3D point.</value>
  [Swizzle]    
  public Float2 XZ
  {
    get
    {
      return new Float2(this.X, this.Z);
    }
    set
    {
      this.X = value.X;
      this.Z = value.Y;
    }
  }

  /// .
  /// <summary>
  /// Access current 3D point as a 2D point, using Y and X ordinates.
  /// </summary>
  /// .
  /// <value>Get/ Set Y and X ordinates of current 3D point.</value>
  [Swizzle]    
  public Float2 YX
  {
    get
    {
      return new Float2(this.Y, this.X);
    }
    set
    {
      this.Y = value.X;
      this.X = value.Y;
    }
  }

  /// .
  /// <summary>
  /// Access current 3D point as a 2D point, using Y and Z ordinates.
  /// </summary>
  /// .
  /// <value>Get/ Set Y and Z ordinates of current 3D point.</value> 
  [Swizzle]
  public Float2 YZ
  {
    get
    {
      return new Float2(this.Y, this.Z);
    }
    set
    {
      this.Y = value.X;
      this.Z = value.Y;
    }
  }

  /// .
  /// <summary>
  /// Access current 3D point as a 2D point, using Z and X ordinates.
  /// </summary>
  /// .
  /// <value>Get/ Set Z and X ordinates of current 3D point.</value>
  [Swizzle]    
  public Float2 ZX
  {
    get
    {
      return new Float2(this.Z, this.X);
    }
    set
    {
      this.Z = value.X;
      this.X = value.Y;
    }
  }

  /// .
  /// <summary>
  /// Access current 3D point as a 2D point, using Z and Y ordinates.
  /// </summary>
  /// .
  /// <value>Get/ Set Z and Y ordinates of current 3D point.</value>
  [Swizzle]    
  public Float2 ZY
  {
    get
    {
      return new Float2(this.Z, this.Y);
    }
    set
    {
      this.Z = value.X;
      this.Y = value.Y;
    }
  }

  /// .
  /// <summary>
  /// Access current 3D point as a 2D point, using X and X ordinates.
  /// </summary>
  /// .
  /// <value>Get X and X ordinates of current 3D point.</value> 
  [Swizzle]
  public Float2 XX
  {
    get
    {
      return new Float2(this.X, this.X);
    }
  }

  /// .
  /// <summary>
  /// Access current 3D point as a 2D point, using Y and Y ordinates.
  /// </summary>
  /// .
  /// <value>Get Y and Y ordinates of current 3D point.</value> 
  [Swizzle]
  public Float2 YY
  {
    get
    {
      return new Float2(this.Y, this.Y);
    }
  }

  /// .
  /// <summary>
  /// Access current 3D point as a 2D point, using Z and Z ordinates.
  /// </summary>
  /// .
  /// <value>Get Z and Z ordinates of current 3D point.</value> 
  [Swizzle]
  public Float2 ZZ
  {
    get
    {
      return new Float2(this.Z, this.Z);
    }
  }

  /// .
  /// <summary>
  /// Access current 3D point using ordinates in X, Y, and Z order.
  /// </summary>
  /// .
  /// <value>Get X, Y, and Z ordinates of current 3D point.</value>
  [Swizzle]    
  public Vector32 XYZ
  {
    get
    {
      return new Vector32(this.X, this.Y, this.Z);
    }
  }

  /// .
  /// <summary>
  /// Access current 3D point using ordinates in X, Z, and Y order.
  /// </summary>
  /// .
  /// <value>Get X, Z, and Y ordinates of current 3D point.</value> 
  [Swizzle]
  public Vector32 XZY
  {
    get
    {
      return new Vector32(this.X, this.Z, this.Y);
    }
  }

  /// .
  /// <summary>
  /// Access current 3D point using ordinates in Y, Z, and X order.
  /// </summary>
  /// .
  /// <value>Get Y, Z, and X ordinates of current 3D point.</value> 
  [Swizzle]
  public Vector32 YZX
  {
    get
    {
      return new Vector32(this.Y, this.Z, this.X);
    }
  }

  /// .
  /// <summary>
  /// Access current 3D point using ordinates in Y, X, and Z order.
  /// </summary>
  /// .
  /// <value>Get Y, X, and Z ordinates of current 3D point.</value> 
  [Swizzle]
  public Vector32 YXZ
  {
    get
    {
      return new Vector32(this.Y, this.X, this.Z);
    }
  }

  /// .
  /// <summary>
  /// Access current 3D point using ordinates in Z , X, and Y order.
  /// </summary>
  /// .
  /// <value>Get Z, X, and Y ordinates of current 3D point.</value> 
  [Swizzle]
  public Vector32 ZXY
  {
    get
    {
      return new Vector32(this.Z, this.X, this.Y);
    }
  }

  /// .
  /// <summary>
  /// Access current 3D point using ordinates in Z, Y, and X order.
  /// </summary>
  /// .
  /// <value>Gets Z, Y, and X ordinates of current 3D point.</value> 
  [Swizzle]
  public Vector32 ZYX
  {
    get
    {
      return new Vector32(this.Z, this.Y, this.X);
    }
  }

  /// .
  /// <summary>
  /// Access current 3D point using ordinates in X, X, and Y order.
  /// </summary>
  /// .
  /// <value>Gets X, X, and Y ordinates of current 3D point.</value> 
  [Swizzle]
  public Vector32 XXY
  {
    get
    {
      return new Vector32(this.X, this.X, this.Y);
    }
  }

  /// .
  /// <summary>
  /// Access current 3D point using ordinates in X, Y, and X order.
  /// </summary>
  /// .
  /// <value>Gets X, Y, and X ordinates of current 3D point.</value> 
  [Swizzle]
  public Vector32 XYX
  {
    get
    {
      return new Vector32(this.X, this.Y, this.X);
    }
  }

  /// .
  /// <summary>
  /// Access current 3D point using ordinates in Y, X, and X order.
  /// </summary>
  /// .
  /// <value>Gets Y, X, and X ordinates of current 3D point.</value>
  [Swizzle]    
  public Vector32 YXX
  {
    get
    {
      return new Vector32(this.Y, this.X, this.X);
    }
  }

  /// .
  /// <summary>
  /// Access current 3D point using ordinates in X, X, and Z order.
  /// </summary>
  /// .
  /// <value>Gets X, X, and Z ordinates of current 3D point.</value>
  [Swizzle]    
  public Vector32 XXZ
  {
    get
    {
      return new Vector32(this.X, this.X, this.Z);
    }
  }
  
  /// .
  /// <summary>
  /// Access current 3D point using ordinates in X, Z, and X order.
  /// </summary>
  /// .
  /// <value>Gets X, Z, and X ordinates of current 3D point.</value> 
  [Swizzle]
  public Vector32 XZX
  {
    get
    {
      return new Vector32(this.X, this.Z, this.X);
    }
  }

  /// .
  /// <summary>
  /// Access current 3D point using ordinates in Z, X, and X order.
  /// </summary>
  /// .
  /// <value>Gets Z, X, and X ordinates of current 3D point.</value> 
  [Swizzle]
  public Vector32 ZXX
  {
    get
    {
      return new Vector32(this.Z, this.X, this.X);
    }
  }

  /// .
  /// <summary>
  /// Access current 3D point using ordinates in Y, Y, and X order.
  /// </summary>
  /// .
  /// <value>Gets Y, Y, and X ordinate sof current 3D point.</value> 
  [Swizzle]
  public Vector32 YYX
  {
    get
    {
      return new Vector32(this.Y, this.Y, this.X);
    }
  }

  /// .
  /// <summary>
  /// Access current 3D point using ordinates in Y, X, and Y order.
  /// </summary>
  /// .
  /// <value>Gets Y, X, and Y ordinates of current 3D point.</value>
  [Swizzle]    
  public Vector32 YXY
  {
    get
    {
      return new Vector32(this.Y, this.X, this.Y);
    }
  }

  /// .
  /// <summary>
  /// Access current 3D point using ordinates in X, Y, and Y order.
  /// </summary>
  /// .
  /// <value>Gets X, Y, and Y ordinates of current 3D point.</value> 
  [Swizzle]
  public Vector32 XYY
  {
    get
    {
      return new Vector32(this.X, this.Y, this.Y);
    }
  }

  /// .
  /// <summary>
  /// Access current 3D point using ordinates in Y, Y, and Z order.
  /// </summary>
  /// .
  /// <value>Gets Y, Y, and Z ordinates of current 3D point.</value>
  [Swizzle]    
  public Vector32 YYZ
  {
    get
    {
      return new Vector32(this.Y, this.Y, this.Z);
    }
  }

  /// .
  /// <summary>
  /// Access current 3D point using ordinates in Y, Z, and Y order.
  /// </summary>
  /// .
  /// <value>Gets Y, Z, and Y ordinates of current 3D point.</value> 
  [Swizzle]
  public Vector32 YZY
  {
    get
    {
      return new Vector32(this.Y, this.Z, this.Y);
    }
  }

  /// .
  /// <summary>
  /// Access current 3D point using ordinates in Z, Y, and Y order.
  /// </summary>
  /// .
  /// <value>Gets Z, Y, and Y ordinates of current 3D point.</value> 
  [Swizzle]
  public Vector32 ZYY
  {
    get
    {
      return new Vector32(this.Z, this.Y, this.Y);
    }
  }

  /// .
  /// <summary>
  /// Access current 3D point using ordinates in Z, Z, and X order.
  /// </summary>
  /// .
  /// <value>Gets Z, Z, and X ordinates of current 3D point.</value> 
  [Swizzle]
  public Vector32 ZZX
  {
    get
    {
      return new Vector32(this.Z, this.Z, this.X);
    }
  }

  /// .
  /// <summary>
  /// Access current 3D point using ordinates in Z, X, and Z order.
  /// </summary>
  /// .
  /// <value>Gets Z, X, and Z ordinates of current 3D point.</value> 
  [Swizzle]
  public Vector32 ZXZ
  {
    get
    {
      return new Vector32(this.Z, this.X, this.Z);
    }
  }

  /// .
  /// <summary>
  /// Access current 3D point using ordinates in X, Z, and Z order.
  /// </summary>
  /// .
  /// <value>Gets X, Z, and Z ordinates of current 3D point.</value>
  [Swizzle]    
  public Vector32 XZZ
  {
    get
    {
      return new Vector32(this.X, this.Z, this.Z);
    }
  }

  /// .
  /// <summary>
  /// Access current 3D point using ordinates in Z, Z, Y order.
  /// </summary>
  /// .
  /// <value>Gets Z, Z, and Y ordinates of current 3D point.</value> 
  [Swizzle]
  public Vector32 ZZY
  {
    get
    {
      return new Vector32(this.Z, this.Z, this.Y);
    }
  }

  /// .
  /// <summary>
  /// Access current 3D point using ordinates in Z, Y, and Z order.
  /// </summary>
  /// .
  /// <value>Gets Z, Y, and Z ordinates of current 3D point.</value> 
  [Swizzle]
  public Vector32 ZYZ
  {
    get
    {
      return new Vector32(this.Z, this.Y, this.Z);
    }
  }

  /// .
  /// <summary>
  /// Access current 3D point using ordinates in Y, Z, and Z order.
  /// </summary>
  /// .
  /// <value>Gets Y, Z, and Z ordinates of current 3D point.</value> 
  [Swizzle]
  public Vector32 YZZ
  {
    get
    {
      return new Vector32(this.Y, this.Z, this.Z);
    }
  }

  #endregion gets and sets

  #region operators

  /// <summary>
  /// Addition method.
  /// </summary>
  /// <param name="left">
  /// A 3D point.
  /// </param>
  /// <param name="right">
  /// A 3D point.
  /// </param>
  /// <returns>
  /// Returns a 3D point, the addition of the two parameterized 3D points.
  /// </returns>
  public static Vector32 operator +(Vector32 left, Vector32 right)
  {
    return new Vector32(left.X + right.X, left.Y + right.Y, left.Z + right.Z);
  }    
  
  /// <summary>
  /// Substraction method.
  /// </summary>
  /// .
  /// <param name="left">A 3D point.</param>
  /// .
  /// <param name="right">A 3D point.</param>
  /// .
  /// <returns>
  /// Returns a 3D point, the substraction of the two parameterized 3D points.
  /// </returns>
  public static Vector32 operator -(Vector32 left, Vector32 right)
  {
    return new Vector32(left.X - right.X, left.Y - right.Y, left.Z - right.Z);
  }    
  
  /// <summary>
  /// Negative method.
  /// </summary>
  /// <param name="point">
  /// A 3D point.
  /// </param>
  /// <returns>
  /// Returns a 3D point, the negative of the parameterized 3D point.
  /// Inverts current X, Y and Z ordinates.
  /// </returns>
  public static Vector32 operator -(Vector32 point)
  {
    return new Vector32(
      -point.X,
      -point.Y,
      -point.Z
      );
  }    
  
  /// <summary>
  /// Addition method.
  /// </summary>
  /// .
  /// <param name="point">A 3D point.</param>
  /// .
  /// <param name="value">A float</param>
  /// .
  /// <returns>Returns a 3D point, the value 'value' added to each coordinate of 'point'.</returns>
  public static Vector32 operator +(Vector32 point, float value)
  {
    return new Vector32(point.X + value, point.Y + value, point.Z + value);
  }    
  
  /// <summary>
  /// Substraction method.
  /// </summary>
  /// .
  /// <param name="point">A 3D point.</param>
  /// .
  /// <param name="value">A float</param>
  /// .
  /// <returns>Returns a 3D point, the value 'value' substracted from each coordinate of 'point'.</returns> 
  public static Vector32 operator -(Vector32 point, float value)
  {
    return new Vector32(point.X - value, point.Y - value, point.Z - value);
  }    
  
  /// <summary>
  /// Multiplication method.
  /// </summary>
  /// <param name="point">
  /// A 3D point.
  /// </param>
  /// <param name="value">
  /// A float.
  /// </param>
  /// <returns>
  /// Returns a 3D point, each coordinate of 'point' multiplied by 'value'.
  /// </returns>
  public static Vector32 operator *(Vector32 point, float value)
  {
    return new Vector32(point.X * value, point.Y * value, point.Z * value);
  }    
  
  /// <summary>
  /// Multiplication method.
  /// </summary>
  /// <param name="value">
  /// A float.
  /// </param>
  /// <param name="point">
  /// A 3D point.
  /// </param>
  /// <returns>
  /// Returns a 3D point, each coordinate of 'point' multiplied by 'value'.
  /// </returns>
  public static Vector32 operator *(float value, Vector32 point)
  {
    return new Vector32(point.X * value, point.Y * value, point.Z * value);
  }

  #endregion

  #region overridden methods

  /// <summary>
  /// Equals method for object type.
  /// </summary>
  /// <param name="obj">
  /// An instance of an object with which to test for equality.
  /// </param>
  /// <returns>
  /// An answer as to whether parameterized object is equal to current 3D point.
  /// </returns>
  public override bool Equals(object obj)
  {
    if (!(obj is Vector32))
      return false;
    return this == (Vector32)obj;
  }

  /// <summary>
  /// Equality operator for two 3D points.
  /// </summary>
  /// <param name="left">
  /// A 3D point.
  /// </param>
  /// <param name="right">
  /// A 3D point.
  /// </param>
  /// <returns>
  /// An answer as to whether the two parameterized 3D points are equal.
  /// </returns>
  public static bool operator == (Vector32 left, Vector32 right)
  {
    if (left.X != right.X)
      return false;
    if (left.Y != right.Y)
      return false;
    return (left.Z == right.Z);
  }    
  
  /// <summary>
  /// Not equal operator for two 3D points.
  /// </summary>
  /// <param name="left">
  /// A 3D point.
  /// </param>
  /// <param name="right">
  /// A 3D point.
  /// </param>
  /// <returns>
  /// An answer as to whether the two parameterized 3D points are un-equal.
  /// </returns>
  public static bool operator != (Vector32 left, Vector32 right)
  {
    if (left.X != right.X)
      return true;
    if (left.Y != right.Y)
      return true;
    return !(left.Z == right.Z);
  }

  /// <summary>
  /// Method to acquire a hash code.
  /// </summary>
  /// <returns>
  /// Returns a number hash code.
  /// </returns>
  public override int GetHashCode()
  {
    return HashCombiner.Combine(new int[] {
      this.X.GetHashCode(), this.Y.GetHashCode(), this.Z.GetHashCode() });
  }    

  #endregion 

  #region built in functions

  /// <summary>
  /// Calculates the squared length of the point from the origin.
  /// </summary>
  /// <returns>
  /// Returns a number representing the squared length of current point from origin.
  /// </returns>
  public float LengthSquared()
  {
    return X * X + Y * Y + Z * Z;
  }

  /// <summary>
  /// Calculates the length of the point from the origin.
  /// </summary>
  /// <returns>
  /// Returns a number representing the length of current point from origin.
  /// </returns>
  public float Length()
  {
    return (float)Math.Sqrt(X * X + Y * Y + Z * Z);
  }

  /// <summary>
  /// .
  /// Computes the squared distance between point and the current point.
  /// </summary>
  /// .
  /// <param name="point">A 3D point.</param>
  /// .
  /// <returns>
  /// Returns squared distance between this point and parameterized 3D point.
  /// </returns>
  public float DistanceSquared(Vector32 point)
  {
    return (point - this).LengthSquared();
  }

  /// <summary>
  /// Computes the distance between point and the current point.
  /// </summary>
  /// .
  /// <param name="point">A 3D point.</param>
  /// .
  /// <returns>
  /// Returns distance between this point and parameterized 3D point.
  /// </returns>
  public float Distance(Vector32 point)
  {
    return (point - this).Length();
  }

  /// <summary>
  /// Computes the inner product between the point and other.
  /// </summary>
  /// <param name="other">A 3D point</param>
  /// <returns>
  /// Returns inner product between current 3D point and parameterized 3D point.
  /// </returns>
  public float Dot(Vector32 other)
  {
    return X * other.X + this.Y * other.Y + this.Z * other.Z;
  }

  /// <summary>
  /// Computes the outer product between left and right.
  /// </summary>
  /// <param name="left">
  /// A 3D point.</param>
  /// <param name="right">
  /// A 3D point.</param>
  /// <returns>
  /// Returns the outer product between the two parameterized 3D points.
  /// </returns>
  public static Vector32 Cross(Vector32 left, Vector32 right)
  {
    return new Vector32(
      -left.Z * right.Y + left.Y * right.Z,
      left.Z * right.X - left.X * right.Z,
      -left.Y * right.X + left.X * right.Y);
  }

  /// <summary>
  /// Computes the vector product between left and right and assigns to result.
  /// </summary>
  /// <param name="left">
  /// A 3D point.
  /// </param>
  /// <param name="right">
  /// A 3D point.
  /// </param>
  /// <param name="result">
  /// A 3D point.
  /// The outer product must be stored in this point. Its previous values
  /// are discarded and replaced.
  /// </param>
  public static void CrossInto(Vector32 left, Vector32 right, ref Vector32 result)
  {
    result.X = -left.Z * right.Y + left.Y * right.Z;
    result.Y = left.Z * right.X - left.X * right.Z;
    result.Z = -left.Y * right.X + left.X * right.Y;
  }

  /// <summary>
  /// Computes the inner product between left and right.
  /// </summary>
  /// <param name="left">A 3D point.</param>
  /// <param name="right">A 3D point.</param>
  /// <returns>
  /// The inner product of the parameterized 3D points.
  /// </returns>
  public static float Dot(Vector32 left, Vector32 right)
  {
    return left.Dot(right);
  }

  /// <summary>
  /// Normalizes a point's coordinates. (Scales to unit length.)
  /// </summary>
  /// <param name="point">
  /// The 3D point to normalize.
  /// </param>
  /// <returns>
  /// Returns a 3D point, normalized to unit length.
  /// </returns>
  public static Vector32 Normalized(Vector32 point)
  {
    float length = point.Length();
    float scale = length == 0.0f ? 0.0f : 1.0f / length;
    return new Vector32(point.X * scale, point.Y * scale, point.Z * scale);
  }

  /// <summary>
  /// Normalizes a point's coordinates. (Scales to unit length.)
  /// </summary>
  /// <returns>
  /// Returns a 3D point, normalized to unit length.
  /// </returns>
  public Vector32 Normalize()
  {
    float length = Length();
    float scale = length == 0.0f ? 0.0f : 1.0f / length;
    X *= scale;
    Y *= scale;
    Z *= scale;
    return this;
  }

  /// <summary>
  /// The linear interpolation of two points
  /// </summary>
  /// <param name="start">A 3D point.</param>
  /// <param name="end">A 3D point.</param>
  /// <param name="amount">An interpolating parameter.</param>
  /// <returns>Interpolated point.</returns>
  public static Vector32 Lerp(Vector32 start, Vector32 end, float amount)
  {
    return start * (1.0f - amount) + end * amount;
  }

  /// <summary>
  /// Smallest ordinates of the two points.
  /// </summary>
  /// <param name="left">
  /// A 3D point.
  /// </param>
  /// <param name="right">
  /// A 3D point.
  /// </param>
  public static Vector32 Min(Vector32 left, Vector32 right)
  {
    return new Vector32(System.Math.Min(left.X, right.X), System.Math.Min(left.Y, right.Y), System.Math.Min(left.Z, right.Z));
  }

  /// <summary>
  /// Largest ordinates of the two points.
  /// </summary>
  /// <param name="left">
  /// A 3D point.
  /// </param>
  /// <param name="right">
  /// A 3D point.
  /// </param>
  public static Vector32 Max(Vector32 left, Vector32 right)
  {
    return new Vector32(System.Math.Max(left.X, right.X), System.Math.Max(left.Y, right.Y), System.Math.Max(left.Z, right.Z));
  }

  /// <summary>
  /// Tests the ordinates of the point for "not a number" and infinite values.
  /// </summary>
  /// <returns>.
  /// True when none of the ordinates is "not a number" or infinite;
  /// false otherwise.
  /// </returns>
  public bool IsNaNOrInfinity()
  {
    if (float.IsNaN(X) || float.IsInfinity(X))
      return false;
    if (float.IsNaN(Y) || float.IsInfinity(Y))
      return false;
    if (float.IsNaN(Z) || float.IsInfinity(Z))
      return false;
    return true;
  }

  /// <summary>
  /// Converts a string to a point.
  /// </summary>
  /// <param name="text">
  /// A string.
  /// </param>
  /// <returns>
  /// A 3D point.
  /// </returns>
  public static Vector32 Parse(string text)
  {
    try
    {
      Vector32 result;
      result = new Vector32();
      string[] parts = text.Split(Separators);
      result.X = float.Parse(parts[0], NumberFormats.Invariant);
      result.Y = float.Parse(parts[1], NumberFormats.Invariant);
      result.Z = float.Parse(parts[2], NumberFormats.Invariant);
      return result;
    }
    catch
    {
    }
    throw new System.ArgumentException(ResourceStrings.LookupString(-337305939) + text + ResourceStrings.LookupString(-337307155));
  }
  #endregion
  #endregion
}
