using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Calbedex.Plugins.Tekla.Upload;
using Tekla.Structures.Dialog;
using Tekla.Structures.Model;

#pragma warning disable 660, 661


/// <summary>
/// 2D floating-point vector with swizzle accessors
/// </summary>
public struct Float2
{
    public float X, Y;

    /// <summary>
    /// 2D constructor
    /// </summary>
    public Float2(float x, float y)
    {
        X = x;
        Y = y;
    }

    /// <summary>
    /// Converts a Point2D to a Float2
    /// </summary>
    [Obsolete("Use Double2.ToFloat2 instead to be more explicit")]
    public Float2(Point2D point)
    {
        X = (float) point.X;
        Y = (float) point.Y;
    }

    /// <summary>
    /// Create a new 2D zero vector
    /// </summary>
    /// <returns></returns>
    public static Float2 Zero()
    {
        return new Float2(0, 0);
    }

    /// <summary>
    /// Converts this vector to a Point2D
    /// </summary>
    public Point2D ToDouble2()
    {
        return new Point2D(X, Y);
    }

    public override string ToString()
    {
        return X.ToString(Culture.Invariant) + StringPool.GetString(744417011) + Y.ToString(Culture.Invariant);
    }

    public string Format(string format)
    {
        return X.ToString(format, Culture.Invariant) + StringPool.GetString(744417011) + Y.ToString(format, Culture.Invariant);
    }

    [Swizzle]
    public Float2 Self // a.k.a xy
    {
        get { return this; }
        set { this = value; }
    }

    [Swizzle]
    public Float2 Yx // a.k.a yx
    {
        get { return new Float2(Y, X); }
        set
        {
            Y = value.X;
            X = value.Y;
        }
    }

    [Swizzle]
    public Float2 Xx
    {
        get { return new Float2(X, X); } // a.k.a xx
    }

    [Swizzle]
    public Float2 Yy
    {
        get { return new Float2(Y, Y); } // a.k.a yy
    }

    [Swizzle]
    public Vector3 Xxy
    {
        get { return new Vector3(X, X, Y); } // a.k.a xxy
    }

    [Swizzle]
    public Vector3 Xyx
    {
        get { return new Vector3(X, Y, X); } // a.k.a xyx
    }

    [Swizzle]
    public Vector3 Yxx
    {
        get { return new Vector3(Y, X, X); } // a.k.a yxx
    }

    [Swizzle]
    public Vector3 Yyx
    {
        get { return new Vector3(Y, Y, X); } // a.k.a yyx
    }

    [Swizzle]
    public Vector3 Yxy
    {
        get { return new Vector3(Y, X, Y); } // a.k.a yxy
    }

    [Swizzle]
    public Vector3 Xyy
    {
        get { return new Vector3(X, Y, Y); } // a.k.a xyy
    }

    [Swizzle]
    public Vector3 Xxx
    {
        get { return new Vector3(X, X, X); } // a.k.a xxx
    }

    [Swizzle]
    public Vector3 Yyy
    {
        get { return new Vector3(Y, Y, Y); } // a.k.a yyy
    }


    public static Float2 operator +(Float2 a, Float2 b)
    {
        return new Float2(a.X + b.X, a.Y + b.Y);
    }

    public static Float2 operator -(Float2 a, Float2 b)
    {
        return new Float2(a.X - b.X, a.Y - b.Y);
    }

    public static Float2 operator -(Float2 a)
    {
        return new Float2(-a.X, -a.Y);
    }

    public static Float2 operator *(Float2 a, float b)
    {
        return new Float2(a.X * b, a.Y * b);
    }

    public static Float2 operator *(Float2 a, Float2 b)
    {
        return new Float2(a.X * b.X, a.Y * b.Y);
    }

    public static Float2 operator /(Float2 a, Float2 b)
    {
        return new Float2(a.X / b.X, a.Y / b.Y);
    }

    public static Float2 operator /(Float2 a, float b)
    {
        return new Float2(a.X / b, a.Y / b);
    }


    public override bool Equals(object obj)
    {
        if (obj is Float2) return this == (Float2) obj;
        return false;
    }

    public static bool operator ==(Float2 a, Float2 b)
    {
        return a.X == b.X && a.Y == b.Y;
    }

    public static bool operator !=(Float2 a, Float2 b)
    {
        return a.X != b.X || a.Y != b.Y;
    }

    /// <summary>
    /// Returns a hash code based on this vector
    /// </summary>
    /// <returns>Hash code for this Float2</returns>
    public override int GetHashCode()
    {
        var hash = new int[2];
        hash[0] = X.GetHashCode();
        hash[1] = Y.GetHashCode();
        return HashUtilities.ComputeHash(hash);
    }

    /// <summary>
    /// Returns true if both floats are neither NaN nor Infinity.
    /// </summary>
    public bool IsFinite()
    {
        bool NaN = float.IsNaN(X) || float.IsInfinity(X) || float.IsNaN(Y) || float.IsInfinity(Y);
        return !NaN;
    }



    public float LengthSquared()
    {
        return X * X + Y * Y;
    }

    public float Length()
    {
        return (float) System.Math.Sqrt(X * X + Y * Y);
    }

    public float DistanceSquared(Float2 other)
    {
        return (other - this).LengthSquared();
    }

    public float Distance(Float2 other)
    {
        return (other - this).Length();
    }

    /// <summary>
    /// Returns the "dot product" between the two vectors, i.e. |v1| * |v2| * cos(angle between)
    /// </summary>
    public float Dot(Float2 other)
    {
        return X * other.X + Y * other.Y;
    }

    /// <summary>
    /// Computes the cross-products of the two vectors, which equals |v1| * |v2| * sin(angle between)
    /// </summary>
    public static float Cross(Float2 v1, Float2 v2)
    {
        return v1.X * v2.Y - v1.Y * v2.X;
    }

    /// <summary>
    /// Computes the dot (scalar) product of the two vectors, which is
    /// |v1| * |v2| * cos(angle between).
    /// </summary>
    /// <param name="v1">First vector</param>
    /// <param name="v2">Vector to dot</param>
    public static float Dot(Float2 v1, Float2 v2)
    {
        return v1.Dot(v2);
    }

    public static Float2 Lerp(Float2 curr, Float2 next, float amt)
    {
        return curr * (1f - amt) + next * amt;
    }

    public void Rotate(float angle)
    {
        var x = X * (float) System.Math.Cos(angle) - Y * (float) System.Math.Sin(angle);
        var y = X * (float) System.Math.Sin(angle) + Y * (float) System.Math.Cos(angle);
        X = x;
        Y = y;
    }

    public static Float2 Normalized(Float2 v)
    {
        float len = v.Length();
        var scale = len == 0f ? 0f : 1f / len;
        return new Float2(v.X * scale, v.Y * scale);
    }

    public static float DistanceSquared(Float2 p1, Float2 p2)
    {
        Float2 delta = p2 - p1;
        return (delta.X * delta.X) + (delta.Y * delta.Y);
    }

    public void Normalize()
    {
        var len = Length();
        var scale = len == 0f ? 0f : 1f / len;
        X *= scale;
        Y *= scale;
    }

    public static float SignedAngle(Float2 a, Float2 b, Float2 c)
    {
        var v1 = Normalized(b - a);
        var v2 = Normalized(c - b);
        float angle = (float) System.Math.Acos(System.Math.Max(-1f, System.Math.Min(1f, v1.Dot(v2)))); // Angle between the two vectors
        if (Cross(v1, v2) < 0.0f) return -angle;
        return angle;
    }

    /// <summary>
    /// Parses a string of the form "x y" into a Float2
    /// </summary>
    public static Float2 Parse(string s)
    {
        try
        {
            // This struct supports the format "x y" to be parsed into two floats
            int split = s.IndexOf(' '); // Find split char between x and y
            if (split == -1)
            {
                throw new Exception();
            }

            float x = float.Parse(s.Substring(0, split), Culture.Invariant);
            float y = float.Parse(s.Substring(split + 1, s.Length - (split + 1)), Culture.Invariant);
            return new Float2(x, y);
        }
        catch
        {
            throw new ArgumentException(StringPool.GetString(744478112) + s + StringPool.GetString(744478192));
        }
    }
}

/// <summary>
/// Holds a start and end tick value together with selection, lock and read-only flags.
/// </summary>
public sealed class TimeRange
{
    long startTicks;
    long endTicks;
    bool selected;
    bool locked;
    bool readOnly;

    public long StartTicks
    {
        get { return startTicks; }
        set { startTicks = value; }
    }

    public long EndTicks
    {
        get { return endTicks; }
        set { endTicks = value; }
    }

    public bool IsSelected()
    {
        return (selected);
    }

    public void SetSelected(bool b)
    {
        selected = b;
    }

    public bool IsLocked()
    {
        return (locked);
    }

    public void SetLocked(bool b)
    {
        locked = b;
    }

    public bool IsReadOnly()
    {
        return (readOnly);
    }

    public void SetReadOnly(bool b)
    {
        readOnly = b;
    }
}

public static class ModelHelpers
{
    /// <summary>
    /// Gets the names of the files in a subfolder of the model folder.
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    public static List<string> ListModelFiles(Model model)
    {
        var scriptFiles = new List<string>();
        var scriptFolder = Path.Combine(model.GetInfo().ModelPath, StringPool.GetString(744481114));
        if (Directory.Exists(scriptFolder))
        {
            var fileInfo = new DirectoryInfo(scriptFolder).GetFiles();
            var result = fileInfo.Select(file => file.Name).ToList();
            scriptFiles.AddRange(result);
        }

        return scriptFiles;
    }

    #region Model attributes

    /// <summary>
    /// Sets an integer attribute on the component, unless the value is zero.
    /// </summary>
    /// <param name="component">The Tekla component</param>
    /// <param name="key">The name of the attribute</param>
    /// <param name="value">The integer value of the attribute</param>
    public static void SetIntAttribute(this Component component, string key, int value)
    {
        if (!value.Equals(0))
            component.SetAttribute(key, value);
    }

    /// <summary>
    /// Sets a string attribute on the component, unless the value is null or empty.
    /// </summary>
    /// <param name="component">The Tekla component</param>
    /// <param name="key">The name of the attribute</param>
    /// <param name="value">The string value of the attribute</param>
    public static void SetStringAttribute(this Component component, string key, string value)
    {
        if (!string.IsNullOrEmpty(value))
            component.SetAttribute(key, value);
    }

    #endregion
}

public struct ParsedRecord
{
    public string Name;
    public DataType DataType;
    public string Description;
    public bool IsRequired;
    public int Width;
    public int Height;
    public dotdiaUnitTypes_e Unit;
    public string Default;
    public string Tooltip;

    /// <summary>
    /// Converts a regex match to a ParsedRecord.
    /// </summary>
    /// <param name="matches">The parsed match object</param>
    public ParsedRecord(System.Text.RegularExpressions.MatchCollection matches)
    {
        Name = GetRegexValue(ref matches, 0) ?? string.Empty;
        DataType = TeklaTypeParser.ParseDataType(GetRegexValue(ref matches, 1));
        Description = GetRegexValue(ref matches, 2);
        bool.TryParse(GetRegexValue(ref matches, 3), out IsRequired);
        int.TryParse(GetRegexValue(ref matches, 4), out Width);
        int.TryParse(GetRegexValue(ref matches, 5), out Height);
        Unit = TeklaTypeParser.ParseUnitType(GetRegexValue(ref matches, 6), Name);
        Default = GetRegexValue(ref matches, 7);
        Tooltip = GetRegexValue(ref matches, 8);
    }

    /// <summary>
    /// Converts a list of values to a ParsedRecord.
    /// </summary>
    public ParsedRecord(
        string name, string dataType = null, string description = null, string isRequired = null,
        string width = null, string height = null, string unitType = null,
        string defaultValue = null, string tooltip = null)
    {
        Name = name;
        DataType = TeklaTypeParser.ParseDataType(dataType);
        Description = description;
        bool.TryParse(isRequired, out IsRequired);
        int.TryParse(width, out Width);
        int.TryParse(height, out Height);
        Unit = TeklaTypeParser.ParseUnitType(unitType, string.Empty);
        Default = defaultValue;
        Tooltip = tooltip;
    }

    /// <summary>
    /// Gets the value of a regex match given its index.
    /// If the index exceeds len(matches) it will return null.
    /// </summary>
    /// <param name="matches"></param>
    /// <param name="index"></param>
    private static string GetRegexValue(ref System.Text.RegularExpressions.MatchCollection matches, int index)
    {
        if (index >= matches.Count || matches[index] == null)
            return null;
        return matches[index].Value?.Trim();
    }
}
