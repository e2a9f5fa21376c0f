/*
 * Defines a mutable four-float vector value type with construction from three-component vectors
 * plus a separate W, component-wise arithmetic, exact equality and hashing, two- and
 * three-component swizzle views, and comma-separated text conversion. ToString writes the four
 * components with commas in the same culture that Parse reads them back with, so the two
 * round-trip. Swizzles read X, Y and Z only and never involve W. All state lives in the four
 * public fields.
 */
using System;

public struct Vector4
{
    /// <summary> X </summary>
    public float X;
    /// <summary> Y </summary>
    public float Y;
    /// <summary> Z </summary>
    public float Z;
    /// <summary> W </summary>
    public float W;

    /// <param name="n">n-dimension</param>
    public Vector4(Vector32 point, float n) {
        // Copies point's X, Y and Z unchanged; W comes only from n.
        X = point.X;
        Y = point.Y;
        Z = point.Z;
        W = n;
    }

    /// <param name="n">n-dimension</param>
    public Vector4(Vector3D bVector, float n) {
        // Each component is cast to float before storing.
        X = (float)bVector.X;
        Y = (float)bVector.Y;
        Z = (float)bVector.Z;
        W = n;
    }

    /// <param name="n">n-dimension</param>
    public Vector4(float x, float y, float z, float n) {
        X = x;
        Y = y;
        Z = z;
        W = n;
    }

    public static Vector4 Zero() {
        return new Vector4(0, 0, 0, 0);
    }

    public override string ToString() {
        // Output such as "1,2,3,4" is exactly the comma-separated form Parse splits back into four
        // fields.
        return X.ToString(NumberFormats.CUS_CLUTURE_INFO)
        + ',' + Y.ToString(NumberFormats.CUS_CLUTURE_INFO)
        + ',' + Z.ToString(NumberFormats.CUS_CLUTURE_INFO)
        + ',' + W.ToString(NumberFormats.CUS_CLUTURE_INFO);
    }

    /// <summary>
    /// 转成字符串, this.X:formatStr指定的格式, Y同，Z同，W同
    /// </summary>
    public string ToFormattedString(string formatStr) {
        // formatStr is applied to every component alike; a format that rounds, such as "F1", makes
        // Parse return the rounded values rather than the originals.
        return X.ToString(formatStr, NumberFormats.CUS_CLUTURE_INFO)
        + ',' + Y.ToString(formatStr, NumberFormats.CUS_CLUTURE_INFO)
        + ',' + Z.ToString(formatStr, NumberFormats.CUS_CLUTURE_INFO)
        + ',' + W.ToString(formatStr, NumberFormats.CUS_CLUTURE_INFO);
    }

    /// <summary>
    /// 二维点
    /// </summary>
    [Swizzle]
    public Float2 Xy { get => new Float2(X, Y); set { X = value.X; Y = value.Y; } }
    /// <summary>
    /// The setter writes value.X into X and value.Y into Z, leaving Y and W untouched; the other
    /// settable pairs follow the same order mapping.
    /// </summary>
    [Swizzle]
    public Float2 Xz { get => new Float2(X, Z); set { X = value.X; Z = value.Y; } }
    [Swizzle]
    public Float2 Yx { get => new Float2(Y, X); set { Y = value.X; X = value.Y; } }
    [Swizzle]
    public Float2 Yz { get => new Float2(Y, Z); set { Y = value.X; Z = value.Y; } }
    [Swizzle]
    public Float2 Zx { get => new Float2(Z, X); set { Z = value.X; X = value.Y; } }
    [Swizzle]
    public Float2 Zy { get => new Float2(Z, Y); set { Z = value.X; Y = value.Y; } }
    /// <summary>
    /// Swizzles that repeat a component have only getters, since one value would need to go to a
    /// single field twice.
    /// </summary>
    [Swizzle]
    public Float2 Xx { get => new Float2(X, X); }
    [Swizzle]
    public Float2 Yy { get => new Float2(Y, Y); }
    [Swizzle]
    public Float2 Zz { get => new Float2(Z, Z); }


    /// <summary>
    /// 三维点
    /// </summary>
    [Swizzle]
    public Vector32 Xyz { get => new Vector32(X, Y, Z); }
    /// <summary>
    /// Every three-component swizzle is read-only and builds a new Vector32, so changing the result
    /// never alters this vector.
    /// </summary>
    [Swizzle]
    public Vector32 Xzy { get => new Vector32(X, Z, Y); }
    [Swizzle]
    public Vector32 Yzx { get => new Vector32(Y, Z, X); }
    [Swizzle]
    public Vector32 Yxz { get => new Vector32(Y, X, Z); }
    [Swizzle]
    public Vector32 Zxy { get => new Vector32(Z, X, Y); }
    [Swizzle]
    public Vector32 Zyx { get => new Vector32(Z, Y, X); }
    [Swizzle]
    public Vector32 Xxy { get => new Vector32(X, X, Y); }
    [Swizzle]
    public Vector32 Xyx { get => new Vector32(X, Y, X); }
    [Swizzle]
    public Vector32 Yxx { get => new Vector32(Y, X, X); }
    [Swizzle]
    public Vector32 Xxz { get => new Vector32(X, X, Z); }
    [Swizzle]
    public Vector32 Xzx { get => new Vector32(X, Z, X); }
    [Swizzle]
    public Vector32 Zxx { get => new Vector32(Z, X, X); }
    [Swizzle]
    public Vector32 Yyx { get => new Vector32(Y, Y, X); }
    [Swizzle]
    public Vector32 Yxy { get => new Vector32(Y, X, Y); }
    [Swizzle]
    public Vector32 Xyy { get => new Vector32(X, Y, Y); }
    [Swizzle]
    public Vector32 Yyz { get => new Vector32(Y, Y, Z); }
    [Swizzle]
    public Vector32 Yzy { get => new Vector32(Y, Z, Y); }
    [Swizzle]
    public Vector32 Zyy { get => new Vector32(Z, Y, Y); }
    [Swizzle]
    public Vector32 Zzx { get => new Vector32(Z, Z, X); }
    [Swizzle]
    public Vector32 Zxz { get => new Vector32(Z, X, Z); }
    [Swizzle]
    public Vector32 Xzz { get => new Vector32(X, Z, Z); }
    [Swizzle]
    public Vector32 Zzy { get => new Vector32(Z, Z, Y); }
    [Swizzle]
    public Vector32 Zyz { get => new Vector32(Z, Y, Z); }
    [Swizzle]
    public Vector32 Yzz { get => new Vector32(Y, Z, Z); }


    /// <summary>
    /// Operators work component by component and include W, unlike the swizzles.
    /// </summary>
    public static Vector4 operator +(Vector4 a, Vector4 b) {
        return new Vector4(a.X + b.X, a.Y + b.Y, a.Z + b.Z, a.W + b.W);
    }

    public static Vector4 operator -(Vector4 a, Vector4 b) {
        return new Vector4(a.X - b.X, a.Y - b.Y, a.Z - b.Z, a.W - b.W);
    }

    public static Vector4 operator -(Vector4 a) {
        return new Vector4(-a.X, -a.Y, -a.Z, -a.W);
    }

    public static Vector4 operator *(Vector4 a, float b) {
        return new Vector4(a.X * b, a.Y * b, a.Z * b, a.W * b);
    }

    public static Vector4 operator *(float a, Vector4 b) {
        return new Vector4(b.X * a, b.Y * a, b.Z * a, b.W * a);
    }

    public override bool Equals(object obj) {
        // A boxed Vector4 is compared through ==; an object of any other type, or null, gives
        // false.
        return obj is Vector4 && this == (Vector4)obj;
    }

    public static bool operator ==(Vector4 a, Vector4 b) {
        // Floats are compared exactly with no tolerance, so values reached by different arithmetic
        // can be unequal even when they print alike.
        return a.X == b.X && a.Y == b.Y && a.Z == b.Z && a.W == b.W;
    }

    public static bool operator !=(Vector4 a, Vector4 b) {
        return a.X != b.X || a.Y != b.Y || a.Z != b.Z || a.W != b.W;
    }

    public override int GetHashCode() {
        // The hash is built from the same four components that == compares.
        int[] arr = new int[] { X.GetHashCode(), Y.GetHashCode(), Z.GetHashCode(), W.GetHashCode() };
        return HashCombiner.Combine(arr);
    }

    /// <summary> 点积 </summary>
    public float Dot(Vector4 V) {
        // W takes part in the sum: (1,2,3,4)·(1,1,1,1) = 1+2+3+4 = 10.
        return X * V.X + Y * V.Y + Z * V.Z + W * V.W;
    }

    public static Vector4 Lerp(Vector4 a, Vector4 b, float t) {
        // For t = 0.25, a = (0,0,0,0) and b = (4,8,0,4) this gives (1,2,0,1); t outside 0 to 1
        // extrapolates beyond a or b.
        return a * (1f - t) + b * t;
    }

    public static Vector4 Parse(string str)   //解析成 p
    {
        try {
            Vector4 v = new Vector4();
            // Only the first four comma-separated fields are read and any extras are ignored;
            // fewer than four fields, a bad number or a null string throws inside the try.
            string[] strs = str.Split(separators);
            v.X = float.Parse(strs[0], NumberFormats.CUS_CLUTURE_INFO);
            v.Y = float.Parse(strs[1], NumberFormats.CUS_CLUTURE_INFO);
            v.Z = float.Parse(strs[2], NumberFormats.CUS_CLUTURE_INFO);
            v.W = float.Parse(strs[3], NumberFormats.CUS_CLUTURE_INFO);
            return v;
        }
        catch {
            // Every failure in the try, whatever its type, is rethrown as an ArgumentException
            // whose message includes the input text; the original exception is not attached.
            throw new ArgumentException("BVector::parse(): cannot parse " + str + ResourceStrings.LookupString(-337307180));
        }
    }

    /// <summary> 分割 </summary>
    private static char[] separators = new char[] { ',' };
}
