/*
 * A mutable value type holding three double components, with arithmetic operators, dot and cross
 * products, normalization, interpolation, component-wise min and max, and swizzle properties that
 * reorder or repeat components into Point2D or new Vector3D values. Text conversion uses invariant
 * number formatting. ToString and Format join the components with one string-table entry. Parse
 * splits on the first character of a different entry and reads three numbers. Most members return
 * new values; NormalizeInPlace, CrossInto and the pair setters instead write into the struct's own
 * fields.
 */
using System;

public struct Vector3D {
    public double X, Y, Z;
    /// <summary>
    /// Only the first character of the table entry becomes the split character, and the array is
    /// static, so every Parse call shares it.
    /// </summary>
    private static char[] Separators = new[] { StringTable.GetString(-260635761)[0] };
    public Vector3D(double x, double y, double z) {
        X = x;
        Y = y;
        Z = z;
    }
    public Vector3D(Vector3D other) {
        X = other.X;
        Y = other.Y;
        Z = other.Z;
    }
    /// <summary>
    /// Copies ios, iot and iou into X, Y and Z in that order.
    /// </summary>
    public Vector3D(Coordinates3D coordinates) {
        X = coordinates.ios;
        Y = coordinates.iot;
        Z = coordinates.iou;
    }
    public static Vector3D Zero() {
        return new Vector3D(0, 0, 0);
    }
    /// <summary>
    /// Works as a seed for a running bound, because Max against negative infinity returns the other
    /// vector's finite components.
    /// </summary>
    public static Vector3D NegativeInfinity() {
        return new Vector3D(double.NegativeInfinity, double.NegativeInfinity, double.NegativeInfinity);
    }
    public static Vector3D PositiveInfinity() {
        return new Vector3D(double.PositiveInfinity, double.PositiveInfinity, double.PositiveInfinity);
    }
    /// <summary>
    /// A vector built here never compares equal to anything, itself included, because == compares
    /// each component with double equality and NaN fails that test.
    /// </summary>
    public static Vector3D NaN() {
        return new Vector3D(double.NaN, double.NaN, double.NaN);
    }
    public override string ToString() {
        return X.ToString(NumberFormats.Invariant) + StringTable.GetString(-260688065) + Y.ToString(NumberFormats.Invariant) + StringTable.GetString(-260688065) + Z.ToString(NumberFormats.Invariant);
    }
    /// <summary>
    /// The format string applies to each component separately. For example, "F2" on (1, 2.5, 3)
    /// gives each value with two decimals, joined by the table separator.
    /// </summary>
    public string Format(string format) {
        return X.ToString(format, NumberFormats.Invariant) + StringTable.GetString(-260688065) + Y.ToString(format, NumberFormats.Invariant) + StringTable.GetString(-260688065) + Z.ToString(format, NumberFormats.Invariant);
    }
    /// <summary>
    /// Each component narrows to float, losing precision. Values beyond float range become
    /// infinity.
    /// </summary>
    public Vector3F ToSingleVector3() {
        return new Vector3F((float) X, (float) Y, (float) Z);
    }
    /// <summary>
    /// The two-component setters write value.X into the first named field and value.Y into the
    /// second. Because this is a struct, setting one on a copy, such as a property's return value,
    /// changes only that copy.
    /// </summary>
    [System.Runtime.Serialization.IgnoreDataMember]
    [Computed]
    public Point2D XY {
        get {
            return new Point2D(X, Y);
        }
        set {
            X = value.X;
            Y = value.Y;
        }
    }
    [System.Runtime.Serialization.IgnoreDataMember]
    [Computed]
    public Point2D XZ {
        get {
            return new Point2D(X, Z);
        }
        set {
            X = value.X;
            Z = value.Y;
        }
    }
    [System.Runtime.Serialization.IgnoreDataMember]
    [Computed]
    public Point2D YX {
        get {
            return new Point2D(Y, X);
        }
        set {
            Y = value.X;
            X = value.Y;
        }
    }
    [System.Runtime.Serialization.IgnoreDataMember]
    [Computed]
    public Point2D YZ {
        get {
            return new Point2D(Y, Z);
        }
        set {
            Y = value.X;
            Z = value.Y;
        }
    }
    [System.Runtime.Serialization.IgnoreDataMember]
    [Computed]
    public Point2D ZX {
        get {
            return new Point2D(Z, X);
        }
        set {
            Z = value.X;
            X = value.Y;
        }
    }
    [System.Runtime.Serialization.IgnoreDataMember]
    [Computed]
    public Point2D ZY {
        get {
            return new Point2D(Z, Y);
        }
        set {
            Z = value.X;
            Y = value.Y;
        }
    }
    /// <summary>
    /// The repeated-letter pairs have only a getter, since both halves would name the same field.
    /// </summary>
    [System.Runtime.Serialization.IgnoreDataMember]
    [Computed]
    public Point2D XX {
        get {
            return new Point2D(X, X);
        }
    }
    [System.Runtime.Serialization.IgnoreDataMember]
    [Computed]
    public Point2D YY {
        get {
            return new Point2D(Y, Y);
        }
    }
    [System.Runtime.Serialization.IgnoreDataMember]
    [Computed]
    public Point2D ZZ {
        get {
            return new Point2D(Z, Z);
        }
    }
    /// <summary>
    /// The three-component swizzles are get-only and return a new vector; the receiver is never
    /// changed.
    /// </summary>
    [System.Runtime.Serialization.IgnoreDataMember]
    [Computed]
    public Vector3D XYZ {
        get {
            return new Vector3D(X, Y, Z);
        }
    }
    [System.Runtime.Serialization.IgnoreDataMember]
    [Computed]
    public Vector3D XZY {
        get {
            return new Vector3D(X, Z, Y);
        }
    }
    [System.Runtime.Serialization.IgnoreDataMember]
    [Computed]
    public Vector3D YZX {
        get {
            return new Vector3D(Y, Z, X);
        }
    }
    [System.Runtime.Serialization.IgnoreDataMember]
    [Computed]
    public Vector3D YXZ {
        get {
            return new Vector3D(Y, X, Z);
        }
    }
    [System.Runtime.Serialization.IgnoreDataMember]
    [Computed]
    public Vector3D ZXY {
        get {
            return new Vector3D(Z, X, Y);
        }
    }
    [System.Runtime.Serialization.IgnoreDataMember]
    [Computed]
    public Vector3D ZYX {
        get {
            return new Vector3D(Z, Y, X);
        }
    }
    [System.Runtime.Serialization.IgnoreDataMember]
    [Computed]
    public Vector3D XXY {
        get {
            return new Vector3D(X, X, Y);
        }
    }
    [System.Runtime.Serialization.IgnoreDataMember]
    [Computed]
    public Vector3D XYX {
        get {
            return new Vector3D(X, Y, X);
        }
    }
    [System.Runtime.Serialization.IgnoreDataMember]
    [Computed]
    public Vector3D YXX {
        get {
            return new Vector3D(Y, X, X);
        }
    }
    [System.Runtime.Serialization.IgnoreDataMember]
    [Computed]
    public Vector3D XXZ {
        get {
            return new Vector3D(X, X, Z);
        }
    }
    [System.Runtime.Serialization.IgnoreDataMember]
    [Computed]
    public Vector3D XZX {
        get {
            return new Vector3D(X, Z, X);
        }
    }
    [System.Runtime.Serialization.IgnoreDataMember]
    [Computed]
    public Vector3D ZXX {
        get {
            return new Vector3D(Z, X, X);
        }
    }
    [System.Runtime.Serialization.IgnoreDataMember]
    [Computed]
    public Vector3D YYX {
        get {
            return new Vector3D(Y, Y, X);
        }
    }
    [System.Runtime.Serialization.IgnoreDataMember]
    [Computed]
    public Vector3D YXY {
        get {
            return new Vector3D(Y, X, Y);
        }
    }
    [System.Runtime.Serialization.IgnoreDataMember]
    [Computed]
    public Vector3D XYY {
        get {
            return new Vector3D(X, Y, Y);
        }
    }
    [System.Runtime.Serialization.IgnoreDataMember]
    [Computed]
    public Vector3D YYZ {
        get {
            return new Vector3D(Y, Y, Z);
        }
    }
    [System.Runtime.Serialization.IgnoreDataMember]
    [Computed]
    public Vector3D YZY {
        get {
            return new Vector3D(Y, Z, Y);
        }
    }
    [System.Runtime.Serialization.IgnoreDataMember]
    [Computed]
    public Vector3D ZYY {
        get {
            return new Vector3D(Z, Y, Y);
        }
    }
    [System.Runtime.Serialization.IgnoreDataMember]
    [Computed]
    public Vector3D ZZX {
        get {
            return new Vector3D(Z, Z, X);
        }
    }
    [System.Runtime.Serialization.IgnoreDataMember]
    [Computed]
    public Vector3D ZXZ {
        get {
            return new Vector3D(Z, X, Z);
        }
    }
    [System.Runtime.Serialization.IgnoreDataMember]
    [Computed]
    public Vector3D XZZ {
        get {
            return new Vector3D(X, Z, Z);
        }
    }
    [System.Runtime.Serialization.IgnoreDataMember]
    [Computed]
    public Vector3D ZZY {
        get {
            return new Vector3D(Z, Z, Y);
        }
    }
    [System.Runtime.Serialization.IgnoreDataMember]
    [Computed]
    public Vector3D ZYZ {
        get {
            return new Vector3D(Z, Y, Z);
        }
    }
    [System.Runtime.Serialization.IgnoreDataMember]
    [Computed]
    public Vector3D YZZ {
        get {
            return new Vector3D(Y, Z, Z);
        }
    }
    public static Vector3D operator+(Vector3D left, Vector3D right) {
        return new Vector3D(left.X + right.X, left.Y + right.Y, left.Z + right.Z);
    }
    public static Vector3D operator-(Vector3D left, Vector3D right) {
        return new Vector3D(left.X - right.X, left.Y - right.Y, left.Z - right.Z);
    }
    public static Vector3D operator-(Vector3D vector) {
        return new Vector3D(-vector.X, -vector.Y, -vector.Z);
    }
    /// <summary>
    /// The scalar is added to every component, so (1, 2, 3) + 1 gives (2, 3, 4).
    /// </summary>
    public static Vector3D operator+(Vector3D vector, double scalar) {
        return new Vector3D(vector.X + scalar, vector.Y + scalar, vector.Z + scalar);
    }
    public static Vector3D operator-(Vector3D vector, double scalar) {
        return new Vector3D(vector.X - scalar, vector.Y - scalar, vector.Z - scalar);
    }
    public static Vector3D operator*(Vector3D vector, double scalar) {
        return new Vector3D(vector.X * scalar, vector.Y * scalar, vector.Z * scalar);
    }
    public static Vector3D operator*(double scalar, Vector3D vector) {
        return new Vector3D(vector.X * scalar, vector.Y * scalar, vector.Z * scalar);
    }
    /// <summary>
    /// Returns false for null or any object that is not a boxed Vector3D, and otherwise defers to
    /// the == operator.
    /// </summary>
    public override bool Equals(object obj) {
        if (!(obj is Vector3D)) return false;
        return this == (Vector3D) obj;
    }
    /// <summary>
    /// Comparison is exact per component, with no tolerance, so results that differ only by
    /// rounding are unequal. The checks run in X, Y, Z order and stop at the first mismatch.
    /// </summary>
    public static bool operator==(Vector3D left, Vector3D right) {
        if (left.X != right.X) return false;
        if (left.Y != right.Y) return false;
        return (left.Z == right.Z);
    }
    public static bool operator!=(Vector3D left, Vector3D right) {
        if (left.X != right.X) return true;
        if (left.Y != right.Y) return true;
        return !(left.Z == right.Z);
    }
    /// <summary>
    /// Combines the three component hashes so that vectors equal under == yield the same hash.
    /// </summary>
    public override int GetHashCode() {
        int[] hashes = new int[3];
        hashes[0] = X.GetHashCode();
        hashes[1] = Y.GetHashCode();
        hashes[2] = Z.GetHashCode();
        return HashUtil.ComputeHash(hashes);
    }
    public double LengthSquared() {
        return X * X + Y * Y + Z * Z;
    }
    public double Length() {
        return Math.Sqrt(X * X + Y * Y + Z * Z);
    }
    /// <summary>
    /// Skips the square root and still orders distances the same way as Distance, which makes it
    /// cheaper for nearest-point comparisons.
    /// </summary>
    public double DistanceSquared(Vector3D other) {
        return (other - this).LengthSquared();
    }
    public double Distance(Vector3D other) {
        return (other - this).Length();
    }
    public double Dot(Vector3D other) {
        return X * other.X + Y * other.Y + Z * other.Z;
    }
    /// <summary>
    /// Computes the usual right-handed cross product with its terms rearranged. For example, a =
    /// (1, 0, 0) and b = (0, 1, 0) give (0·0 + 0·0, 0·0 − 1·0, −0·0 + 1·1) = (0, 0, 1).
    /// </summary>
    public static Vector3D Cross(Vector3D a, Vector3D b) {
        return new Vector3D(-a.Z * b.Y + a.Y * b.Z, a.Z * b.X - a.X * b.Z, -a.Y * b.X + a.X * b.Y);
    }
    /// <summary>
    /// Gives the same result as Cross but writes into an existing variable. Since a and b arrive as
    /// copies, passing the same variable as result and as an input is harmless.
    /// </summary>
    public static void CrossInto(Vector3D a, Vector3D b, ref Vector3D result) {
        result.X = -a.Z * b.Y + a.Y * b.Z;
        result.Y = a.Z * b.X - a.X * b.Z;
        result.Z = -a.Y * b.X + a.X * b.Y;
    }
    public static double Dot(Vector3D a, Vector3D b) {
        return a.Dot(b);
    }
    /// <summary>
    /// A zero-length vector gets an inverse of 0 and comes back as zero rather than NaN. For
    /// example, (3, 0, 4) has length 5 and inverse 0.2, giving (0.6, 0, 0.8).
    /// </summary>
    public static Vector3D Normalize(Vector3D vector) {
        double length = vector.Length();
        double inverse = length == 0 ? 0 : 1 / length;
        return new Vector3D(vector.X * inverse, vector.Y * inverse, vector.Z * inverse);
    }
    /// <summary>
    /// Rescales this instance's fields and returns a copy of the result. Called on a value reached
    /// through a property or a readonly field, it changes only a temporary copy.
    /// </summary>
    public Vector3D NormalizeInPlace() {
        double length = Length();
        double inverse = length == 0 ? 0 : 1 / length;
        X *= inverse;
        Y *= inverse;
        Z *= inverse;
        return this;
    }
    /// <summary>
    /// Tests X, then Y, then Z, and stops at the first component that satisfies the predicate, so
    /// later components may never be passed to it.
    /// </summary>
    public bool Any(Func<double, bool> predicate) {
        if (predicate(X)) return true;
        if (predicate(Y)) return true;
        return (predicate(Z));
    }
    /// <summary>
    /// Stops at the first component that fails the predicate, testing in X, Y, Z order.
    /// </summary>
    public bool All(Func<double, bool> predicate) {
        if (!predicate(X)) return false;
        if (!predicate(Y)) return false;
        return (predicate(Z));
    }
    /// <summary>
    /// t is not clamped. t = 0 returns from, t = 1 returns to, and values outside 0 to 1
    /// extrapolate. For example, from (0, 0, 0) to (10, 20, 30) at t = 0.25 gives (2.5, 5, 7.5).
    /// </summary>
    public static Vector3D Lerp(Vector3D from, Vector3D to, double t) {
        return from * (1 - t) + to * t;
    }
    /// <summary>
    /// Each axis is chosen independently, so the result can mix components of a and b. Math.Min
    /// returns NaN if either component is NaN.
    /// </summary>
    public static Vector3D Min(Vector3D a, Vector3D b) {
        return new Vector3D(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Min(a.Z, b.Z));
    }
    public static Vector3D Max(Vector3D a, Vector3D b) {
        return new Vector3D(Math.Max(a.X, b.X), Math.Max(a.Y, b.Y), Math.Max(a.Z, b.Z));
    }
    public bool IsInvalid() {
        bool xBad = double.IsNaN(X) || double.IsInfinity(X);
        bool yBad = double.IsNaN(Y) || double.IsInfinity(Y);
        bool zBad = double.IsNaN(Z) || double.IsInfinity(Z);
        if (xBad) return false;
        if (yBad) return false;
        if (zBad) return false;
        return true;
    }
    /// <summary>
    /// Exactly three parts are read. Any parts after the third are ignored, and whitespace around a
    /// number is handled by double.Parse under invariant culture.
    /// </summary>
    public static Vector3D Parse(string text) {
        try {
            Vector3D result = default(Vector3D);
            // A null text, fewer than three parts, or an unparsable number throws inside the try
            // block. The empty catch then swallows that exception.
            string[] parts = text.Split(Separators);
            result.X = double.Parse(parts[0], NumberFormats.Invariant);
            result.Y = double.Parse(parts[1], NumberFormats.Invariant);
            result.Z = double.Parse(parts[2], NumberFormats.Invariant);
            return result;
        } catch {
        }
        // Every failure reaches this line and is reported as an ArgumentException that embeds the
        // input text. The original exception is not kept.
        throw new ArgumentException(StringTable.GetString(-260635540) + text + StringTable.GetString(-260635830));
    }
}
