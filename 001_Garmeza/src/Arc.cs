using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml.Linq;

/// <summary>
/// An elliptical arc of a drawing: center, rotation of the ellipse's x axis (radians), the two radii,
/// and the start and end angles (radians, counterclockwise from start to end).
/// The elliptical counterpart of CircularArc.
/// </summary>
internal sealed class Arc : FormElement
{
    public Vector2D Center;

    public double Rotation, RadiusX, RadiusY, StartAngle, EndAngle;

    public Arc(Vector2D center, double rotation, double radiusX, double radiusY, double start, double end, int id, int hs, uint? color = null)
    {
        Center = center;
        Rotation = rotation;
        RadiusX = radiusX;
        RadiusY = radiusY;
        StartAngle = start;
        EndAngle = end;
        Depth = id;
        Order = hs;
        Revision = color;
    }

    // point of the ellipse at parameter angle t
    public Vector2D PointAt(double t)
    {
        double x = Math.Cos(t) * RadiusX;
        double y = Math.Sin(t) * RadiusY;
        double cos = Math.Cos(Rotation);
        double sin = Math.Sin(Rotation);
        return Center + new Vector2D(cos * x - sin * y, sin * x + cos * y);
    }

    // translate
    public override void AddAssembly(Vector2D v)
    {
        Center += v;
    }

    // scale
    public override void SetScale(double s)
    {
        Center *= s;
        RadiusX *= s;
        RadiusY *= s;
    }

    // bounds
    public override void CalculateLayout(BoundingBox2 bounds)
    {
        List<Vector2D> points = new List<Vector2D>();
        List<int> mapping = new List<int>();
        CollectItems(ref points, ref mapping, null);
        foreach (Vector2D point in points)
        {
            bounds.Include(point);
        }
    }

    // rotate around a base point
    public override void ScaleAssembly(double dg, Vector2D bp)
    {
        Center = Center.RotatedAround(dg, bp);
        Rotation += dg;
    }

    public override bool IsValid()
    {
        return false;
    }

    public override String ToString()
    {
        List<Vector2D> points = new List<Vector2D>();
        List<int> mapping = new List<int>();

        CollectItems(ref points, ref mapping, null);

        StringBuilder sb = new StringBuilder();

        for (int i = 0; i < points.Count; i += 2)
        {
            sb.Append(ResourceStrings.LookupString(-337311049) + points[i].X);
            sb.Append(" " + points[i].Y);
            sb.Append(" " + points[i + 1].X);
            sb.Append(" " + points[i + 1].Y);
            sb.Append(" ");
        }

        return sb.ToString();
    }

    // xml serialization
    public override XElement ToXml(bool full, int indentation = 5)
    {
        String id = FormElement.BuildIndent(indentation);
        XElement elem = new XElement(ResourceStrings.LookupString(-337310935),
            new XAttribute("Center", Center.ToString3(id)),
            new XAttribute("Rotation", Rotation.ToString(CultureInfo.InvariantCulture)),
            new XAttribute("RadiusX", RadiusX.ToString(CultureInfo.InvariantCulture)),
            new XAttribute("RadiusY", RadiusY.ToString(CultureInfo.InvariantCulture)),
            new XAttribute("Start", StartAngle.ToString(CultureInfo.InvariantCulture)),
            new XAttribute("End", EndAngle.ToString(CultureInfo.InvariantCulture)),
            new XAttribute("Id", Depth.ToString()),
            full ? new XAttribute("History", Order.ToString()) : null,
            Revision.HasValue ? new XAttribute("Color", Revision.Value) : null
        );

        return elem;
    }

    // xml deserialization
    internal static Arc FromXml(XElement elem, int history)
    {
        int id = 0;
        if (elem.Attribute("Id") != null)
        {
            int.TryParse(elem.Attribute("Id").Value, out id);
        }
        Arc n = new Arc(
            Vector2D.Parse(elem.Attribute("Center").Value),
            ReadDouble(elem, "Rotation"),
            ReadDouble(elem, "RadiusX"),
            ReadDouble(elem, "RadiusY"),
            ReadDouble(elem, "Start"),
            ReadDouble(elem, "End"),
            id,
            history
        );

        if (elem.Attribute("Color") != null)
        {
            n.Revision = uint.Parse(elem.Attribute("Color").Value);
        }

        return n;
    }

    private static double ReadDouble(XElement elem, string name)
    {
        XAttribute attribute = elem.Attribute(name);
        return attribute == null ? 0.0 : double.Parse(attribute.Value, CultureInfo.InvariantCulture);
    }

    // Polygonate: pairs of points, one pair for each piece
    public override void CollectItems(ref List<Vector2D> points, ref List<int> mapping, BoundingBox2 p)
    {
        double start = StartAngle;
        double end = EndAngle;
        if (end <= start)
        {
            end += 2.0 * Math.PI;
        }

        double ang = 0.15;
        double r = Math.Max(RadiusX, RadiusY);

        if (p != null)
        {
            // finer steps for large arcs, coarser ones for tiny arcs
            Vector2D vm = p.Max - p.Min;
            double max = Math.Max(vm.X, vm.Y);

            if (r > max * 0.02)
            {
                ang = 0.05;
            }
            else if (r < max * 0.001)
            {
                ang = 0.3;
            }
        }

        double gamma = start;
        Vector2D previous = PointAt(start);
        while (gamma < end)
        {
            gamma = Math.Min(gamma + ang, end);
            Vector2D next = PointAt(gamma);

            mapping.Add(Depth);
            mapping.Add(Depth);
            points.Add(previous);
            points.Add(next);

            previous = next;
        }
    }
}
