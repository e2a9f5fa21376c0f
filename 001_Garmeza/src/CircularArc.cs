/*
 * Describes a circular arc by its start point, end point and center. Translation, scaling and
 * rotation move all three points together. Most methods measure the sweep counterclockwise from
 * the start angle to the end angle (from Atan2) and add 2π when start is not below end, so equal
 * angles give a full circle. CollectItems turns the arc into line segments stored as point pairs,
 * and ToString prints those pairs, so its text depends on the segment step. Parse, ToXml and
 * FromXml map the arc to and from text fields and XML attributes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;

internal sealed class CircularArc : FormElement
{
    // start, end and center
    public Vector2D StartPoint, EndPoint, Center;

    // constructor
    public CircularArc(Vector2D sp, Vector2D ep, Vector2D c, int id, int hs, uint? color = null)
    {
        // When color is omitted, Revision stays null and ToXml writes no Color attribute.
        StartPoint = sp;
        EndPoint = ep;
        Center = c;
        Depth = id;
        Order = hs;
        Revision = color;
    }

    // translate
    public override void AddAssembly(Vector2D v)
    {
        // Shifting all three points by the same vector keeps the radius and sweep unchanged.
        StartPoint += v;
        EndPoint += v;
        Center += v;
    }

    // scale
    public override void SetScale(double s)
    {
        // Scaling is about the origin, so the center moves too and the radius grows by the factor
        // s.
        StartPoint *= s;
        EndPoint *= s;
        Center *= s;
    }

    // bounds
    public override void CalculateLayout(BoundingBox2 bounds)
    {
        // The endpoints always bound the arc; the steps below add the axis-extreme points that the
        // sweep passes.
        bounds.Include(StartPoint);
        bounds.Include(EndPoint);

        // The radius d is taken from the start point alone.
        Vector2D v1 = StartPoint - Center;
        double d = v1.Length();
        double start = DirectionAngle(StartPoint);
        double end = DirectionAngle(EndPoint);

        // If the z of the cross product of (start − midpoint) and (end − midpoint) is positive,
        // the start and end angles are swapped, so the sweep is measured from the end angle
        // instead.
        if (Vector3D.Cross(new Vector3D(StartPoint.X - GetMidPoint().X, StartPoint.Y - GetMidPoint().Y, 0.0),
                           new Vector3D(EndPoint.X - GetMidPoint().X, EndPoint.Y - GetMidPoint().Y, 0.0)).Z > 0)
        {
            double tmp = start;
            start = end;
            end = tmp;
        }

        // step by 90deg
        Double d2 = (end - start + 2.0 * Math.PI) % (2.0 * Math.PI);
        // Start == End means full circle and we put then that way
        if (StartPoint == EndPoint)
        {
            // Equal endpoints make the modulo sweep zero, so it is forced to a full turn and all
            // four axis points are added.
            d2 = 2.0 * Math.PI;
        }
        // Each axis direction 0, π/2, π and 3π/2 is on the arc when its counterclockwise offset
        // from start is at most d2. Example: start 0 and end π/2 give d2 = π/2, so the points at 0
        // and π/2 are added and those at π and 3π/2 are skipped.
        for (Double i = 0; i < 2.0 * Math.PI; i += 0.5 * Math.PI)
        {
            if (((i - start + 2.0 * Math.PI) % (2.0 * Math.PI)) <= d2)
            {
                bounds.Include(Center + new Vector2D(d * Math.Cos(i), d * Math.Sin(i)));
            }
        }
    }

    // rotate around a base point
    //
    public override void ScaleAssembly(double dg, Vector2D bp)
    {
        // All three points turn by dg around bp, so the shape and sweep are preserved.
        StartPoint = StartPoint.RotatedAround(dg, bp);
        EndPoint = EndPoint.RotatedAround(dg, bp);
        Center = Center.RotatedAround(dg, bp);
    }

    // Is Measurable
    //
    public override bool IsValid()
    {
        return false;
    }

    // DirectionAngle
    //
    private double DirectionAngle(Vector2D p)
    {
        // Returns the angle of p around the center, brought into the range [0, 2π).
        Vector2D v = p - Center;
        v.Normalize();
        double ang = (Math.Atan2(v.Y, v.X) + 2.0 * Math.PI) % (2.0 * Math.PI);
        if (Vector2D.Dot(v, new Vector2D(Math.Cos(ang), Math.Sin(ang))) > 0)
        {
            return ang;
        }

        return (ang + Math.PI) % (2.0 * Math.PI);
    }


    //////////////////
    //
    // Serialization
    //

    // ToString
    //
    public override String ToString()
    {
        List<Vector2D> points = new List<Vector2D>();
        List<int> mapping = new List<int>();

        // No bounds are passed, so the segments use the default angular step.
        CollectItems(ref points, ref mapping, null);

        StringBuilder sb = new StringBuilder();

        // CollectItems always adds points two at a time, so i + 1 is within range.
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

    // Parse
    //
    public static CircularArc Parse(String[] defs)
    {
        // defs[0] is not read. Fields 1–6 are the start, end and center coordinates, and 7–8 give
        // Depth and Order. Revision stays null.
        return new CircularArc(
            new Vector2D(Double.Parse(defs[1], NumberFormats.Default),
                         Double.Parse(defs[2], NumberFormats.Default)),
            new Vector2D(Double.Parse(defs[3], NumberFormats.Default),
                         Double.Parse(defs[4], NumberFormats.Default)),
            new Vector2D(Double.Parse(defs[5], NumberFormats.Default),
                         Double.Parse(defs[6], NumberFormats.Default)),
            Int32.Parse(defs[7]),
            Int32.Parse(defs[8]));
    }

    // xml serialization
    public override XElement ToXml(bool full, int indentation = 5)
    {
        String id = FormElement.BuildIndent(indentation);
        // XElement skips null content, so History appears only when full is true and Color only
        // when Revision has a value.
        XElement elem = new XElement("Arc",
            new XAttribute("Start", StartPoint.ToString3(id)),
            new XAttribute("End", EndPoint.ToString3(id)),
            new XAttribute("Center", Center.ToString3(id)),
            new XAttribute("Id", Depth.ToString()),
            full ? new XAttribute("History", Order.ToString()) : null,
            Revision.HasValue ? new XAttribute("Color", Revision.Value) : null
        );

        return elem;
    }

    // xml deserialization
    internal static CircularArc FromXml(XElement elem, int history)
    {
        int id = 0;
        if (elem.Attribute("Id") != null)
        {
            // A missing or unparsable Id leaves id at 0.
            int.TryParse(elem.Attribute("Id").Value, out id);
        }
        // Start, End and Center must be present. The history value comes from the caller and is
        // not read from the XML.
        CircularArc n = new CircularArc(
            Vector2D.Parse(elem.Attribute("Start").Value),
            Vector2D.Parse(elem.Attribute("End").Value),
            Vector2D.Parse(elem.Attribute("Center").Value),
            id,
            history
        );

        if (elem.Attribute("Color") != null)
        {
            n.Revision = uint.Parse(elem.Attribute("Color").Value);
        }

        return n;
    }


    ///////////////////////
    //
    // conversion
    //

    // Polygonate
    //
    public override void CollectItems(ref List<Vector2D> points, ref List<int> mapping, BoundingBox2 p)
    {
        double start;
        double end;
        double r;
        Vector2D v1 = StartPoint - Center;
        Vector2D v2 = EndPoint - Center;

        // Atan2 gives angles in (−π, π], so the end angle may be smaller than the start angle.
        start = Math.Atan2(v1.Y, v1.X);
        end = Math.Atan2(v2.Y, v2.X);

        r = (v1.Length() + v2.Length()) * 0.5;

        // Adding a full turn keeps the sweep counterclockwise. A zero radius skips this, so no
        // segments are produced when start ≥ end.
        if (start >= end)
        {
            if (r > 0)
            {
                end += (float)(2.0 * Math.PI);
            }
        }

        // The default step, in radians, is used when no bounds are given.
        double ang = 0.15f;

        if (p != null)
        {
            // finer steps for large arcs, coarser ones for tiny arcs
            Vector2D vm = p.Max - p.Min;
            double max = Math.Max(vm.X, vm.Y);

            if (r > max * 0.02)
            {
                double ln = 0.01;
                if (ln < r)
                {
                    // With c = (r − ln)/r, acos(2c² − 1) equals 2·acos(c), the chord angle whose
                    // sagitta is ln. Example: r = 100 gives about 0.028, while r = 1 gives about
                    // 0.283, capped to 0.05.
                    ang = Math.Min(0.05, Math.Acos(2 * (r - ln) * (r - ln) / (r * r) - 1));
                }
            }
            else if (r < max * 0.001)
            {
                // Arcs below 0.1% of the larger bounds extent get coarser 0.3-radian steps.
                ang = 0.3f;
            }
        }

        Vector2D v = v1;
        double gamma = start;

        // Each pass adds one segment from the current point to the next one, with two mapping
        // entries. Example: a sweep of π/2 at step 0.15 gives 11 segments.
        while (gamma < end)
        {
            mapping.Add(Depth);
            mapping.Add(Depth);

            points.Add(Center + v);

            gamma += ang;

            if (gamma < end)
            {
                v.X = (float)(Math.Cos(gamma) * r);
                v.Y = (float)(Math.Sin(gamma) * r);
            }
            else
            {
                // The last segment ends exactly on the stored end point and not on a computed
                // angle.
                v = v2;
            }

            points.Add(Center + v);
        }
    }

    // midpoint
    //
    public Vector2D GetMidPoint()
    {
        Vector2D v1 = StartPoint - Center;
        Vector2D v2 = EndPoint - Center;

        double start = Math.Atan2(v1.Y, v1.X);
        double end = Math.Atan2(v2.Y, v2.X);

        double r = (v1.Length() + v2.Length()) * 0.5;

        if (start >= end)
        {
            end += 2.0 * Math.PI;
        }

        // The midpoint lies halfway along the counterclockwise sweep at the mean radius. Example:
        // start π/2 and end 0 become π/2 to 2π, so g = 5π/4.
        double g = (start + end) / 2.0;

        return Center + new Vector2D(Math.Cos(g) * r, Math.Sin(g) * r);
    }

    // arc
    public Arc ToArc()
    {
        Vector2D v1 = StartPoint - Center;
        Vector2D v2 = EndPoint - Center;

        double r = (v1.Length() + v2.Length()) * 0.5;
        double start = Math.Atan2(v1.Y, v1.X);
        double end = Math.Atan2(v2.Y, v2.X);

        if (start >= end)
        {
            end += (float)(2.0 * Math.PI);
        }

        // Passes the mean radius twice, together with the counterclockwise angle range that
        // CollectItems also uses.
        return new Arc(Center, 0.0, r, r, start, end, Depth, Order);
    }
}
