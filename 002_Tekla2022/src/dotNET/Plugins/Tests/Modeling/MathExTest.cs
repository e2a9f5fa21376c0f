/*
 * Models an elliptical arc as an XML-serializable drawing element with a centre, two radii, an
 * axis rotation and start and end parameter angles in radians, plus inherited order and depth. It
 * is read from split text or XML attributes and written back as attributes. It can be moved,
 * scaled or rotated in place, can add its extreme points to a bounding box, and can be flattened
 * into line segments. PointAt and CollectEntries map a parameter t to the same point: (RadiusX cos
 * t, RadiusY sin t), turned by Rotation and shifted by Center.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;

internal sealed class EllipticArc : XmlElementBase2
{
    public Point2D Center;
    public double RadiusX;
    public double RadiusY;
    public double Rotation;
    public double StartAngle;
    public double EndAngle;

    public EllipticArc(Point2D center, double rotation, double radiusX, double radiusY, double startAngle, double endAngle, int order, int depth)
    {
        this.Center = center;
        this.Rotation = rotation;
        this.RadiusX = radiusX;
        this.RadiusY = radiusY;
        this.StartAngle = startAngle;
        this.EndAngle = endAngle;
        this.Order = order;
        this.Depth = depth;
    }

    public static EllipticArc Parse(string[] parts)
    {
        // parts[0] is not read. The fields follow as x, y, rotation, radiusX, radiusY, start, end,
        // order, depth; the doubles are parsed invariantly and the two integers with the current
        // culture.
        return new EllipticArc(new Point2D(double.Parse(parts[1], Culture.Invariant), double.Parse(parts[2], Culture.Invariant)), double.Parse(parts[3], Culture.Invariant), double.Parse(parts[4], Culture.Invariant), double.Parse(parts[5], Culture.Invariant), double.Parse(parts[6], Culture.Invariant), double.Parse(parts[7], Culture.Invariant), int.Parse(parts[8]), int.Parse(parts[9]));
    }

    public override string ToString()
    {
        List<Point2D> list = new List<Point2D>();
        List<int> list2 = new List<int>();
        this.CollectEntries(ref list, ref list2, null);
        StringBuilder stringBuilder = new StringBuilder();
        // CollectEntries emits points in start/end pairs, so each step writes one segment from
        // list[i] to list[i + 1], formatted with the current culture.
        for (int i = 0; i < list.Count; i += 2)
        {
            stringBuilder.Append(StringPool.GetString(744472998) + list[i].X.ToString() + StringPool.GetString(744417011) + list[i].Y.ToString() + StringPool.GetString(744417011) + list[i + 1].X.ToString() + StringPool.GetString(744417011) + list[i + 1].Y.ToString() + StringPool.GetString(744417011));
        }
        return stringBuilder.ToString();
    }

    public override void ApplyEntry(Point2D offset)
    {
        this.Center = this.Center + offset;
    }

    /// <summary>
    /// Scales about the origin: the centre and both radii are multiplied while Rotation and the
    /// angles stay unchanged.
    /// </summary>
    public override void ApplyScalar(double factor)
    {
        this.Center = this.Center * factor;
        this.RadiusX *= factor;
        this.RadiusY *= factor;
    }

    public override void ApplyRotation(double angle, Point2D origin)
    {
        // Turning only the centre would leave the axes fixed, so Rotation gains the same angle.
        this.Center = this.Center.RotatedAround(angle, origin);
        this.Rotation += angle;
    }

    public override void InitState(BoundingBox3 box)
    {
        box.Extend(this.PointAt(this.StartAngle));
        box.Extend(this.PointAt(this.EndAngle));
        // The sweep is measured counter-clockwise from StartAngle into [0, 2π). A raw difference
        // of 2π or more is kept as a full turn, because normalizing it would give 0.
        double num = this.NormalizeAngle(this.EndAngle - this.StartAngle);
        if (this.EndAngle - this.StartAngle >= 2.0 * 3.1415926535897931)
        {
            num = 2.0 * 3.1415926535897931;
        }
        double num2 = 0.0001;
        double num3;
        // C# % keeps the dividend's sign, so a rotation near a multiple of π/2 leaves a remainder
        // near 0, +π/2 or −π/2. All three mean the axes are aligned, and the extremes sit at t =
        // 0, π/2, π and 3π/2, each used only if inside the sweep.
        if (Math.Abs(this.Rotation % 1.5707963267948966) < num2 || Math.Abs(this.Rotation % 1.5707963267948966 - 1.5707963267948966) < num2 || Math.Abs(this.Rotation % 1.5707963267948966 + 1.5707963267948966) < num2)
        {
            for (num3 = 0.0; num3 < 2.0 * 3.1415926535897931; num3 += 1.5707963267948966)
            {
                if (this.NormalizeAngle(num3 - this.StartAngle) <= num)
                {
                    box.Extend(this.PointAt(num3));
                }
            }
            return;
        }
        // Otherwise x(t) = RadiusX cos t cos θ − RadiusY sin t sin θ peaks where tan t =
        // −(RadiusY/RadiusX) tan θ, and y(t) peaks where tan t = (RadiusY/RadiusX)/tan θ. Each
        // solution also has an opposite extreme π away.
        double num4 = Math.Atan(-this.RadiusY / this.RadiusX * Math.Tan(this.Rotation));
        if (this.NormalizeAngle(num4 - this.StartAngle) <= num)
        {
            box.Extend(this.PointAt(num4));
        }
        num4 += 3.1415926535897931;
        if (this.NormalizeAngle(num4 - this.StartAngle) <= num)
        {
            box.Extend(this.PointAt(num4));
        }
        num4 = Math.Atan(this.RadiusY / this.RadiusX / Math.Tan(this.Rotation));
        if (this.NormalizeAngle(num4 - this.StartAngle) <= num)
        {
            box.Extend(this.PointAt(num4));
        }
        num4 += 3.1415926535897931;
        if (this.NormalizeAngle(num4 - this.StartAngle) <= num)
        {
            box.Extend(this.PointAt(num4));
        }
    }

    public override bool IsReady()
    {
        return false;
    }

    /// <summary>
    /// Example: RadiusX 2, RadiusY 1, Rotation 0 and angle π/2 give (0, 1) before the centre is
    /// added.
    /// </summary>
    private Point2D PointAt(double angle)
    {
        Point2D result = new Point2D(this.RadiusX * Math.Cos(angle), this.RadiusY * Math.Sin(angle));
        result.Rotate(this.Rotation);
        return result + this.Center;
    }

    private double NormalizeAngle(double angle)
    {
        // Example: −π/2 % 2π stays −π/2, adding 2π gives 3π/2, and the final % leaves 3π/2, so
        // results lie in [0, 2π).
        angle %= 2.0 * 3.1415926535897931;
        return (angle + 2.0 * 3.1415926535897931) % (2.0 * 3.1415926535897931);
    }

    public override XElement ToElement(bool includeDepth, int indent = 5)
    {
        string text = XmlElementBase2.MakeIndent(indent);
        object[] array = new object[8];
        array[0] = new XAttribute(StringPool.GetString(744390041), this.Center.Format(text));
        array[1] = new XAttribute(StringPool.GetString(744476301), this.RadiusX.ToString(Culture.Invariant));
        array[2] = new XAttribute(StringPool.GetString(744476351), this.RadiusY.ToString(Culture.Invariant));
        array[3] = new XAttribute(StringPool.GetString(744476337), this.Rotation.ToString(Culture.Invariant));
        array[4] = new XAttribute(StringPool.GetString(744476323), this.StartAngle.ToString(Culture.Invariant));
        array[5] = new XAttribute(StringPool.GetString(744476373), this.EndAngle.ToString(Culture.Invariant));
        array[6] = new XAttribute(StringPool.GetString(744473050), this.Order.ToString());
        array[7] = (includeDepth ? new XAttribute(StringPool.GetString(744474412), this.Depth.ToString()) : null);
        return new XElement(StringPool.GetString(744472668), array);
    }

    internal static EllipticArc FromXml2(XElement element, int depth)
    {
        // Order is optional: a missing or unparsable attribute leaves 0, while any other absent
        // attribute makes .Value throw. The constructor takes rotation before the radii, so the
        // rotation attribute is read second.
        int order = 0;
        if (element.Attribute(StringPool.GetString(744473050)) != null)
        {
            int.TryParse(element.Attribute(StringPool.GetString(744473050)).Value, out order);
        }
        return new EllipticArc(Point2D.Parse(element.Attribute(StringPool.GetString(744390041)).Value), double.Parse(element.Attribute(StringPool.GetString(744476337)).Value, Culture.Invariant), double.Parse(element.Attribute(StringPool.GetString(744476301)).Value, Culture.Invariant), double.Parse(element.Attribute(StringPool.GetString(744476351)).Value, Culture.Invariant), double.Parse(element.Attribute(StringPool.GetString(744476323)).Value, Culture.Invariant), double.Parse(element.Attribute(StringPool.GetString(744476373)).Value, Culture.Invariant), order, depth);
    }

    public override void CollectEntries(ref List<Point2D> points, ref List<int> orders, BoundingBox3 bounds)
    {
        // Using u = π − t turns (cos u, sin u) into (−cos t, sin t), and the negated X below
        // restores the ellipse point, so a rising u walks from EndAngle back to StartAngle. When
        // the end does not exceed the start, 2π is added so the arc wraps; equal angles give a
        // full ellipse.
        double num = 3.1415926535897931 - this.EndAngle;
        double num2 = 3.1415926535897931 - this.StartAngle;
        if (num >= num2)
        {
            num2 += 6.2831853071795862;
        }
        double num4 = Math.Cos(num) * this.RadiusX;
        double num5 = Math.Sin(num) * this.RadiusY;
        double num6 = Math.Cos(this.Rotation);
        double num7 = Math.Sin(this.Rotation);
        Point2D item = default(Point2D);
        item.X = -(num6 * num4 + num7 * num5);
        item.Y = num6 * num5 - num7 * num4;
        // The step is 0.15 rad by default. With bounds, a radius above 2% of the larger bounds
        // side uses 0.05 and one below 0.1% uses 0.3, so large arcs get finer segments.
        double num8 = 0.15;
        if (bounds != null)
        {
            Point2D size = bounds.Max - bounds.Min;
            double num9 = Math.Max(size.X, size.Y);
            if (this.RadiusX > num9 * 0.02)
            {
                num8 = (double)((float)0.05000000074505806);
            }
            else if (this.RadiusX < num9 * 0.001)
            {
                num8 = (double)((float)0.30000001192092896);
            }
        }
        // Each pass adds a segment start, advances u, clamps the last step to the end and adds the
        // segment end, so points and orders grow in matching pairs. Example: StartAngle 0 and
        // EndAngle π/2 span 1.5708 rad, which at 0.15 gives 11 segments, the last one shorter.
        while (num < num2)
        {
            orders.Add(this.Order);
            orders.Add(this.Order);
            points.Add(this.Center + item);
            num += num8;
            if (num > num2)
            {
                num = num2;
            }
            num4 = Math.Cos(num) * this.RadiusX;
            num5 = Math.Sin(num) * this.RadiusY;
            item.X = -(num6 * num4 + num7 * num5);
            item.Y = num6 * num5 - num7 * num4;
            points.Add(this.Center + item);
        }
    }
}
