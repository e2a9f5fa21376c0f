/*
 * Axis-aligned 3D box kept as two corner vectors, Min and Max. A new box starts inverted, so the
 * first point or box passed to Expand or Include sets both corners. Expand and Include grow the
 * box in place, while Inflate, Intersection, Union and Copy return new boxes. Queries such as
 * Volume, Overlaps, Intersects, Contains and DistanceSquared compare the two corners axis by axis.
 */
using System;
using System.Collections.Generic;

internal sealed class BoundingBox2 : ICloneable
{
    /// <summary>
    /// Min starts at the largest float and Max at its negation, so any real coordinate replaces
    /// both. An untouched box fails IsValid, and Volume returns 0 for it.
    /// </summary>
    public Vector32 Min = new Vector32(float.MaxValue, float.MaxValue, float.MaxValue);
    public Vector32 Max = new Vector32(-float.MaxValue, -float.MaxValue, -float.MaxValue);

    public BoundingBox2()
    {
    }

    /// <summary>
    /// Constructor which can parse-in a 6 number string delimited by a space (or comma)
    /// </summary>
    public BoundingBox2(String boundingbox_splitted)
    {
        // Splits on both spaces and commas. For example, "0 0 0 1 2 3" gives six tokens: the first
        // three go to Min and the last three to Max. A separator pair such as ", " yields an empty
        // token, which makes Double.Parse throw. Fewer than six tokens throws
        // IndexOutOfRangeException.
        string[] xyz = boundingbox_splitted.Split(' ', ',');

        Min.X = Double.Parse(xyz[0], Culture.Invariant);
        Min.Y = Double.Parse(xyz[1], Culture.Invariant);
        Min.Z = Double.Parse(xyz[2], Culture.Invariant);

        Max.X = Double.Parse(xyz[3], Culture.Invariant);
        Max.Y = Double.Parse(xyz[4], Culture.Invariant);
        Max.Z = Double.Parse(xyz[5], Culture.Invariant);
    }

    public BoundingBox2(Vector32 min, Vector32 max)
    {
        // Builds new vectors from the components instead of storing the arguments themselves.
        Min = new Vector32(min.X, min.Y, min.Z);
        Max = new Vector32(max.X, max.Y, max.Z);
    }

    /// <summary>
    /// The copy constructor 
    /// </summary>
    public BoundingBox2(BoundingBox2 bb)
    {
        Min = bb.Min;
        Max = bb.Max;
    }

    /// <summary>
    /// The center of the bounding box
    /// </summary>
    public Vector32 Center()
    {
        // Example: Min (0,0,0) and Max (2,4,6) give a center of (1,2,3).
        return ((Min + Max) * 0.5);
    }

    /// <summary>
    /// The size of the bounding box as 3D cartesian delta between the two corners
    /// </summary>
    public Vector32 Size()
    {
        return new Vector32(Max.X - Min.X, Max.Y - Min.Y, Max.Z - Min.Z);
    }

    public double Volume()
    {
        // An inverted box, such as the default empty one, reports 0 instead of a product of
        // negative or huge extents.
        if (IsValid() == false)
            return 0;

        return ExtentX() * ExtentY() * ExtentZ();
    }

    public double ExtentX()
    {
        return Max.X - Min.X;
    }

    public double ExtentY()
    {
        return Max.Y - Min.Y;
    }

    public double ExtentZ()
    {
        return Max.Z - Min.Z;
    }

    public double MinExtent()
    {
        // Example: extents of 2, 4 and 6 give 2 here and 6 from MaxExtent.
        return Math.Min(ExtentX(), Math.Min(ExtentY(), ExtentZ()));
    }

    public double MaxExtent()
    {
        return Math.Max(ExtentX(), Math.Max(ExtentY(), ExtentZ()));
    }

    public bool IsValid()
    {
        // A flat box, where Min equals Max on an axis, still counts as valid.
        return ((Min.X <= Max.X) && (Min.Y <= Max.Y) && (Min.Z <= Max.Z));
    }

    public override string ToString()
    {
        // Writes Min X, Y, Z and then Max X, Y, Z, each in invariant culture, joined by a pooled
        // separator.
        return (
            Min.X.ToString(StringPool.GetString(744478122), Culture.Invariant) + StringPool.GetString(744358018) +
            Min.Y.ToString(StringPool.GetString(744478122), Culture.Invariant) + StringPool.GetString(744358018) +
            Min.Z.ToString(StringPool.GetString(744478122), Culture.Invariant) + StringPool.GetString(744358018) +
           Max.X.ToString(StringPool.GetString(744478122), Culture.Invariant) + StringPool.GetString(744358018) +
           Max.Y.ToString(StringPool.GetString(744478122), Culture.Invariant) + StringPool.GetString(744358018) +
           Max.Z.ToString(StringPool.GetString(744478122), Culture.Invariant)
            );
    }

    public void Expand(Vector32 p)
    {
        // Each axis grows on its own, so a point outside the box on only one axis changes only
        // that axis.
        Min.X = Math.Min(Min.X, p.X);
        Max.X = Math.Max(Max.X, p.X);

        Min.Y = Math.Min(Min.Y, p.Y);
        Max.Y = Math.Max(Max.Y, p.Y);

        Min.Z = Math.Min(Min.Z, p.Z);
        Max.Z = Math.Max(Max.Z, p.Z);
    }

    public void Expand(Vector3 pt)
    {
        Min.X = Math.Min(Min.X, pt.X);
        Max.X = Math.Max(Max.X, pt.X);

        Min.Y = Math.Min(Min.Y, pt.Y);
        Max.Y = Math.Max(Max.Y, pt.Y);

        Min.Z = Math.Min(Min.Z, pt.Z);
        Max.Z = Math.Max(Max.Z, pt.Z);
    }

    public void Expand(IEnumerable<Vector32> pts)
    {
        foreach (Vector32 pt in pts)
            this.Expand(pt);
    }

    public void Expand(IEnumerable<Vector3> pts)
    {
        foreach (Vector3 pt in pts)
            this.Expand(pt);
    }

    /// <summary>
    /// Merges in place, giving the same corners as Union. Merging with an untouched default box
    /// leaves this box unchanged.
    /// </summary>
    public void Expand(BoundingBox2 bb)
    {
        Min.X = Math.Min(Min.X, bb.Min.X);
        Min.Y = Math.Min(Min.Y, bb.Min.Y);
        Min.Z = Math.Min(Min.Z, bb.Min.Z);
        Max.X = Math.Max(Max.X, bb.Max.X);
        Max.Y = Math.Max(Max.Y, bb.Max.Y);
        Max.Z = Math.Max(Max.Z, bb.Max.Z);
    }
    public void Include(Vector3 pt)
    {
        // Gives the same result as Expand(Vector3), written with comparisons instead of Math.Min
        // and Math.Max.
        if (pt.X < this.Min.X)
            this.Min.X = pt.X;

        if (pt.Y < this.Min.Y)
            this.Min.Y = pt.Y;

        if (pt.Z < this.Min.Z)
            this.Min.Z = pt.Z;

        if (pt.X > this.Max.X)
            this.Max.X = pt.X;

        if (pt.Y > this.Max.Y)
            this.Max.Y = pt.Y;

        if (pt.Z > this.Max.Z)
            this.Max.Z = pt.Z;
    }

    public void Include(IEnumerable<Vector3> pts)
    {
        foreach (Vector3 pt in pts)
            this.Include(pt);
    }

    public BoundingBox2 Inflate(double expandBy)
    {
        // Each side moves by expandBy, so each extent grows by twice that amount. An X extent of 2
        // inflated by 1 becomes 4. A negative value shrinks the box and can make it invalid.
        return new BoundingBox2(Min - new Vector32(expandBy, expandBy, expandBy), Max + new Vector32(expandBy, expandBy, expandBy));
    }

    public bool Overlaps(BoundingBox2 bb)
    {
        // The comparisons are strict, so boxes that only touch do not overlap. X ranges [0,1] and
        // [1,2] give false here but true in Intersects.
        return (Min.X < bb.Max.X && Max.X > bb.Min.X && Min.Y < bb.Max.Y && Max.Y > bb.Min.Y && Min.Z < bb.Max.Z && Max.Z > bb.Min.Z);
    }

    public bool Intersects(BoundingBox2 bb)
    {
        return ((Min.X <= bb.Max.X && bb.Min.X <= Max.X) && (Min.Y <= bb.Max.Y && bb.Min.Y <= Max.Y) && (Min.Z <= bb.Max.Z && bb.Min.Z <= Max.Z));
    }

    public static BoundingBox2 Intersection(BoundingBox2 bb1, BoundingBox2 bb2)
    {
        // For disjoint boxes the result is inverted. X ranges [0,1] and [2,3] give Min 2 and Max
        // 1, so callers should check IsValid.
        return new BoundingBox2(
            new Vector32(Math.Max(bb1.Min.X, bb2.Min.X), Math.Max(bb1.Min.Y, bb2.Min.Y), Math.Max(bb1.Min.Z, bb2.Min.Z)),
            new Vector32(Math.Min(bb1.Max.X, bb2.Max.X), Math.Min(bb1.Max.Y, bb2.Max.Y), Math.Min(bb1.Max.Z, bb2.Max.Z))
            );
    }

    public static BoundingBox2 Union(BoundingBox2 bb1, BoundingBox2 bb2)
    {
        return new BoundingBox2(
            Vector32.Min(bb1.Min, bb2.Min),
            Vector32.Max(bb1.Max, bb2.Max)
            );
    }

    /// <summary>
    /// Get's list of points per corner of the bounding box
    /// </summary>
    public Vector32[] GetCorners()
    {
        // The corners are ordered like counting in binary with Z changing fastest and X slowest; a
        // set bit picks Max for that axis.
        return new Vector32[]
        {
            new Vector32(Min.X, Min.Y, Min.Z),
            new Vector32(Min.X, Min.Y, Max.Z),
            new Vector32(Min.X, Max.Y, Min.Z),
            new Vector32(Min.X, Max.Y, Max.Z),
            new Vector32(Max.X, Min.Y, Min.Z),
            new Vector32(Max.X, Min.Y, Max.Z),
            new Vector32(Max.X, Max.Y, Min.Z),
            new Vector32(Max.X, Max.Y, Max.Z)
        };
    }

    public double Radius()
    {
        // Half the length of the Max-minus-Min diagonal.
        return (Max - Min).Length() / 2.0;
    }
    public bool Contains(BoundingBox2 b)
    {
        // Shared boundaries count as contained, so every box contains itself.
        return Min.X <= b.Min.X && Max.X >= b.Max.X &&
               Min.Y <= b.Min.Y && Max.Y >= b.Max.Y &&
               Min.Z <= b.Min.Z && Max.Z >= b.Max.Z;
    }

    /// <summary>
    /// Returns the square of Euclidean distance between two volumes. It is the
    /// closest distance between the bounding boxes (0 when they overlap),
    /// not the distance between their centerpoints.
    /// </summary>
    public double DistanceSquared(BoundingBox2 b)
    {
        // The gap on each axis is positive only when the boxes are apart. For X ranges [0,1] and
        // b's [3,4], the terms are -4 and 2, so dx is 2.
        double dx = Math.Max(0, Math.Max(Min.X - b.Max.X, b.Min.X - Max.X));
        double dy = Math.Max(0, Math.Max(Min.Y - b.Max.Y, b.Min.Y - Max.Y));
        double dz = Math.Max(0, Math.Max(Min.Z - b.Max.Z, b.Min.Z - Max.Z));

        return dx * dx + dy * dy + dz * dz;
    }

    public double Distance(BoundingBox2 b)
    {
        return Math.Sqrt(DistanceSquared(b));
    }

    /// <summary>
    /// Does this BoundingBox2 contain the Vector32 point 'p'
    /// </summary>
    public bool Contains(Vector32 p)
    {
        // The bounds are inclusive, so points on a face or corner are inside.
        return p.X >= Min.X && p.X <= Max.X &&
               p.Y >= Min.Y && p.Y <= Max.Y &&
               p.Z >= Min.Z && p.Z <= Max.Z;
    }

    /// <summary>
    /// Standard way to clone BoundingBox2
    /// </summary>
    public BoundingBox2 Copy()
    {

        BoundingBox2 ret = new BoundingBox2();

        ret.Max = this.Max;
        ret.Min = this.Min;

        return ret;
    }
    object ICloneable.Clone()
    {
        // Satisfies the object-returning interface member through the typed Copy.
        return Copy();
    }
}
