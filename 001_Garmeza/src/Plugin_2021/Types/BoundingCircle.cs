/*
 * Keeps a circle that grows to cover points and other circles. Merge replaces the circle with the
 * smallest one enclosing both it and another circle. Include adds a point by merging a zero-radius
 * circle at that point. A circle from CreateEmpty starts at the origin with radius 0 and is marked
 * uninitialized, so the first Include moves its centre onto that point rather than stretching it
 * from the origin. CreateAt marks the circle initialized straight away.
 */
using System;

internal sealed class BoundingCircle
{
    private Vector2D center;

    private double radius;

    /// <summary>
    /// Set only by CreateAt and by the first Include. It stays false for circles from CreateEmpty
    /// until a point is included.
    /// </summary>
    private bool initialized;

    private BoundingCircle ()
    {
        SetCenter(Vector2D.Zero());
        SetRadius(0d);
    }

    public Vector2D GetCenter ()
    {
        return center;
    }

    public void SetCenter (Vector2D value)
    {
        center = value;
    }

    public double GetRadius ()
    {
        return radius;
    }

    public void SetRadius (double value)
    {
        radius = value;
    }

    public static BoundingCircle CreateAt (Vector2D center, double radius)
    {
        BoundingCircle circle = new BoundingCircle();
        circle.SetRadius(radius);
        circle.SetCenter(center);
        circle.initialized = true;
        return circle;
    }

    public static BoundingCircle CreateEmpty ()
    {
        return new BoundingCircle();
    }

    public double DistanceTo (Vector2D point)
    {
        return (point - GetCenter()).Length();
    }

    public bool Overlaps (BoundingCircle other)
    {
        // The comparison is strict, so two circles whose edges just touch do not count as
        // overlapping.
        return other.GetCenter().DistanceTo(GetCenter()) < other.GetRadius() + GetRadius();
    }

    public void Merge (BoundingCircle other)
    {
        if ( other == null )
        {
            return;
        }
        Vector2D offset = other.GetCenter() - GetCenter();
        double distance = offset.Length();
        double ownRadius = GetRadius();
        double otherRadius = other.GetRadius();
        // This is the containment case, where one circle already lies inside the other and the
        // larger one is kept. For example, own radius 5 at (0,0) and other radius 1 at (2,0) gives
        // 2 + 1 <= 5, so nothing changes.
        if ( distance + Math.Min(ownRadius, otherRadius) <= Math.Max(ownRadius, otherRadius) )
        {
            if ( otherRadius > ownRadius )
            {
                SetCenter(other.GetCenter());
                SetRadius(otherRadius);
            }
            return;
        }
        // The new diameter runs from the far edge of one circle to the far edge of the other. For
        // example, radius 1 at (0,0) merged with radius 1 at (4,0) gives distance 4 and new radius
        // 3; the ratio is (3 - 1) / 4 = 0.5, which moves the centre to (2,0).
        double newRadius = (distance + ownRadius + otherRadius) / 2d;
        // Guards the division by distance below.
        if ( distance > 0d )
        {
            double ratio = (newRadius - ownRadius) / distance;
            Vector2D newCenter = GetCenter();
            newCenter.X += ratio * offset.X;
            newCenter.Y += ratio * offset.Y;
            SetCenter(newCenter);
        }
        SetRadius(newRadius);
    }

    public void Include (Vector2D point)
    {
        if ( !initialized )
        {
            SetCenter(point);
            initialized = true;
        }
        // Right after seeding, the zero-radius circle sits exactly on the centre and passes the
        // containment test, so nothing moves. Later points enlarge the circle.
        Merge(CreateAt(point, 0d));
    }

    public (Vector2D, Vector2D) GetBounds ()
    {
        // Returns the axis-aligned square that encloses the circle, as its min and max corners.
        Vector2D extent = new Vector2D(GetRadius(), GetRadius());
        Vector2D min = GetCenter() - extent;
        Vector2D max = GetCenter() + extent;
        return (min, max);
    }
}
