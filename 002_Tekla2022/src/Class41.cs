/*
 * Holds a 2D polygon as an ordered vertex list plus a bounding box grown from each vertex added
 * through the constructor or AddVertex, with edges wrapping from the last vertex back to the
 * first. It computes area, perimeter, centroid, point containment, segment intersection and
 * overlap with another polygon or a box. GetRelationToBox rejects by bounding box first, then
 * builds a rectangle polygon and defers to GetOverlapState, which uses IntersectSegments and
 * ContainsPoint. FromXElement reads the same Points/Point X Y layout that ToXml writes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

internal sealed class Polygon2D
{
    private List<Point2D> vertices = new List<Point2D>();

    /// <summary>
    /// Only ever extended, never shrunk, so removing or moving vertices through the list from
    /// GetVertices leaves it too large.
    /// </summary>
    private BoundingBox3 bounds = new BoundingBox3();
    public Polygon2D(List<Point2D> points)
    {
        // The caller's list is stored by reference, not copied, so later changes to it change this
        // polygon without updating bounds.
        SetVertices(points);
        foreach (Point2D item in points)
        {
            bounds.Extend(item);
        }
    }

    public Polygon2D()
    {
    }

    public List<Point2D> GetVertices()
    {
        return vertices;
    }

    private void SetVertices(List<Point2D> value)
    {
        vertices = value;
    }

    public BoundingBox3 GetSpatialIndex()
    {
        return bounds;
    }

    private void SetSpatialIndex(BoundingBox3 value)
    {
        bounds = value;
    }

    /// <summary>
    /// Averages the vertices rather than weighting by area: the square (0,0),(2,0),(2,2),(0,2)
    /// gives (1,1), and a repeated closing vertex counts twice.
    /// </summary>
    public Point2D GetCentroid()
    {
        Point2D result = new Point2D(0.0, 0.0);
        foreach (Point2D vertex in GetVertices())
        {
            result.X += vertex.X;
            result.Y += vertex.Y;
        }
        result.X /= Enumerable.Count(GetVertices());
        result.Y /= Enumerable.Count(GetVertices());
        return result;
    }

    /// <summary>
    /// Shoelace formula over every edge including last to first; Abs makes the result independent
    /// of winding. For the square (0,0),(2,0),(2,2),(0,2) the terms are 0, -4, -4, 0, so the sum is
    /// -8 and the area is 4. One or two vertices give 0.
    /// </summary>
    public double GetArea()
    {
        double sum = 0.0;
        for (int i = 0; i < GetVertices().Count; i++)
        {
            sum += GetVertices()[(i + 1) % GetVertices().Count].X * GetVertices()[i].Y - GetVertices()[i].X * GetVertices()[(i + 1) % GetVertices().Count].Y;
        }
        return Math.Abs(0.5 * sum);
    }

    /// <summary>
    /// The modulo closes the ring, so the square of side 2 gives 8 and a single vertex gives 0.
    /// </summary>
    public double GetPerimeter()
    {
        double sum = 0.0;
        for (int i = 0; i < GetVertices().Count; i++)
        {
            Point2D next = GetVertices()[(i + 1) % GetVertices().Count];
            sum += next.Distance(GetVertices()[i]);
        }
        return sum;
    }

    /// <summary>
    /// Keeps bounds in step with the vertex list, which GetRelationToBox relies on for its quick
    /// rejection.
    /// </summary>
    public void AddVertex(Point2D point)
    {
        GetVertices().Add(point);
        GetSpatialIndex().Extend(point);
    }

    /// <summary>
    /// Crossing-number test that flips the result whenever an edge straddles the horizontal line
    /// through the point and the sign test puts the crossing on one side of it.
    /// </summary>
    private bool ContainsPointByCrossing(Point2D point)
    {
        if (GetVertices().Count <= 2)
        {
            return false;
        }
        bool result = false;
        Point2D previous = GetVertices()[GetVertices().Count - 1];
        Point2D current = GetVertices()[0];
        bool previousAbove = previous.Y >= point.Y;
        for (int i = 1; i < GetVertices().Count; i++)
        {
            bool currentAbove = current.Y >= point.Y;
            if (previousAbove != currentAbove && (current.Y - point.Y) * (previous.X - current.X) >= (current.X - point.X) * (previous.Y - current.Y) == currentAbove)
            {
                result = !result;
            }
            previousAbove = currentAbove;
            previous = current;
            current = GetVertices()[i];
        }
        return result;
    }

    /// <summary>
    /// Even-odd test counting edges that straddle the vertical line through the point and lie above
    /// it. For the square (0,0),(2,0),(2,2),(0,2) and point (1,1), only the top edge passes both
    /// checks, so one flip gives true. Fewer than three vertices always give false.
    /// </summary>
    public bool ContainsPoint(Point2D point)
    {
        bool result = false;
        if (GetVertices().Count < 3)
        {
            return false;
        }
        // Starts from the last vertex so the first edge tested is the closing edge back to vertex
        // 0.
        Point2D previous = new Point2D(GetVertices()[GetVertices().Count - 1].X, GetVertices()[GetVertices().Count - 1].Y);
        for (int i = 0; i < GetVertices().Count; i++)
        {
            Point2D current = new Point2D(GetVertices()[i].X, GetVertices()[i].Y);
            Point2D left;
            Point2D right;
            // Ordering the edge ends by X keeps right.X - left.X non-negative, so the comparison
            // below consistently means the point is below the edge line.
            if (current.X > previous.X)
            {
                left = previous;
                right = current;
            }
            else
            {
                left = current;
                right = previous;
            }
            // The first check is half-open in X, so an edge whose end lies exactly on the point's
            // X is counted once, not twice.
            if (current.X < point.X == point.X <= previous.X && (point.Y - left.Y) * (right.X - left.X) < (right.Y - left.Y) * (point.X - left.X))
            {
                result = !result;
            }
            previous = current;
        }
        return result;
    }

    /// <summary>
    /// Returns 0 when any pair of edges cross or when this polygon's first vertex lies inside the
    /// other, 1 when a vertex of the other lies inside this polygon, and -1 otherwise. Touching at
    /// segment ends does not count as crossing, because IntersectSegments rejects hits within its
    /// tolerance of an endpoint.
    /// </summary>
    public int GetOverlapState(Polygon2D other)
    {
        for (int i = 0; i < vertices.Count; i++)
        {
            Point2D start = vertices[i];
            Point2D end = vertices[(i + 1) % vertices.Count];
            for (int j = 0; j < other.GetVertices().Count; j++)
            {
                Point2D otherStart = other.GetVertices()[j];
                Point2D otherEnd = other.GetVertices()[(j + 1) % other.GetVertices().Count];
                Point2D? intersection = IntersectSegments(start, end, otherStart, otherEnd);
                if (intersection.HasValue)
                {
                    return 0;
                }
            }
        }
        foreach (Point2D item in GetVertices())
        {
            if (other.ContainsPoint(GetVertices()[0]))
            {
                return 0;
            }
        }
        foreach (Point2D otherVertex in other.GetVertices())
        {
            if (ContainsPoint(otherVertex))
            {
                return 1;
            }
        }
        return -1;
    }

    /// <summary>
    /// -1 also comes straight from the bounding box test when the boxes do not meet. The rectangle
    /// is built corner by corner from Min through Max, so a result of 1 means a box corner lies
    /// inside this polygon.
    /// </summary>
    public int GetRelationToBox(BoundingBox3 box)
    {
        if (!bounds.Intersects(box))
        {
            return -1;
        }
        Polygon2D boxPolygon = new Polygon2D();
        boxPolygon.AddVertex(box.Min);
        boxPolygon.AddVertex(new Point2D(box.Min.X, box.Max.Y));
        boxPolygon.AddVertex(box.Max);
        boxPolygon.AddVertex(new Point2D(box.Max.X, box.Min.Y));
        return GetOverlapState(boxPolygon);
    }

    /// <summary>
    /// Solves p1 + t*(p2-p1) = p3 + u*(p4-p3) with 2D cross products, requiring both parameters
    /// strictly inside their segments. For p1 (0,0), p2 (2,2), p3 (0,2), p4 (2,0): cross1 = 4,
    /// cross2 = 4, denominator = 8, so u = 0.5 and the result is (1,1).
    /// </summary>
    public static Point2D? IntersectSegments(Point2D p1, Point2D p2, Point2D p3, Point2D p4)
    {
        Point2D direction1 = p2 - p1;
        Point2D direction2 = p4 - p3;
        Point2D offset = p3 - p1;
        // The tolerance applies to unnormalised products, so the margin it leaves at segment ends
        // shrinks as the segments get longer.
        double tolerance = 0.00002;
        double cross1 = Point2D.Dot(offset, new Point2D(0.0 - direction1.Y, direction1.X));
        double cross2 = Point2D.Dot(offset, new Point2D(0.0 - direction2.Y, direction2.X));
        double denominator = Point2D.Dot(direction1, new Point2D(0.0 - direction2.Y, direction2.X));
        if (denominator > 0.0)
        {
            if (cross1 < tolerance || cross1 + tolerance > denominator)
            {
                return null;
            }
            if (cross2 < tolerance || cross2 + tolerance > denominator)
            {
                return null;
            }
        }
        else
        {
            // A zero denominator, meaning parallel or collinear segments, also lands here and
            // always returns null, since one of the two conditions holds for any cross1.
            if (cross1 + tolerance > 0.0 || cross1 < denominator + tolerance)
            {
                return null;
            }
            if (cross2 + tolerance > 0.0 || cross2 < denominator + tolerance)
            {
                return null;
            }
        }
        // cross1 / denominator is the parameter along the second segment, which is why the point
        // is built from p3.
        double ratio = cross1 / denominator;
        return p3 + (p4 - p3) * ratio;
    }

    public XElement ToXml()
    {
        XElement xElement = new XElement("Points");
        foreach (Point2D vertex in GetVertices())
        {
            XElement pointElement = new XElement("Point");
            pointElement.SetAttributeValue("X", vertex.X);
            pointElement.SetAttributeValue("Y", vertex.Y);
            xElement.Add(pointElement);
        }
        return xElement;
    }

    public static Polygon2D FromXmlString(string content)
    {
        return FromXElement(XElement.Parse(content));
    }

    /// <summary>
    /// A Point element without an X or Y attribute throws, because Attribute returns null before
    /// .Value is read.
    /// </summary>
    public static Polygon2D FromXElement(XElement xml)
    {
        Polygon2D polygon = new Polygon2D();
        foreach (XElement item in xml.Elements("Point"))
        {
            Point2D point = Point2D.Parse(item.Attribute("X").Value + " " + item.Attribute("Y").Value);
            polygon.AddVertex(point);
        }
        return polygon;
    }
}
