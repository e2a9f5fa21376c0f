/*
 * Holds ordered 2D point lists that round-trip through XML, and items whose placement moves as
 * one. PointSequence keeps its list by reference, averages it for a centroid, and writes and reads
 * Point elements with X and Y attributes. MovableItem's Translate applies one offset to position,
 * anchor, transform and parent box together so they stay consistent.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

internal sealed class PointSequence
{
    private List<Vector2D> _polygons = new List<Vector2D>();

    /// <summary>
    /// Stores the caller's list itself, not a copy, so later changes to that list show in this
    /// sequence.
    /// </summary>
    public PointSequence(List<Vector2D> lstPnts)
    {
        setpoints(lstPnts);
    }

    public PointSequence()
    {
    }

    public PointSequence(Vector2D onePnt, Vector2D twoPnt)
    {
        setpoints(new List<Vector2D>());
        GetPoints().Add(onePnt);
        GetPoints().Add(twoPnt);
    }

    /// <summary>
    /// Returns the live list; adding to it changes the sequence.
    /// </summary>
    public List<Vector2D> GetPoints()
    {
        return _polygons;
    }

    private void setpoints(List<Vector2D> lstPnts)
    {
        _polygons = lstPnts;
    }

    /// <summary>
    /// Plain mean of the points, not an area centroid: (0,0), (2,0), (2,2) gives (4/3, 2/3). With
    /// no points the sums are divided by a count of zero.
    /// </summary>
    public Vector2D Centroid()
    {
        Vector2D outPoint = new Vector2D(0, 0);
        foreach (Vector2D P in GetPoints())
        {
            outPoint.X += P.X;
            outPoint.Y += P.Y;
        }
        outPoint.X /= GetPoints().Count;
        outPoint.Y /= GetPoints().Count;
        return outPoint;
    }

    public XElement ToXml()
    {
        XElement output = new XElement("taginfo");
        foreach (Vector2D P in GetPoints())
        {
            XElement onePoint = new XElement("Point");
            // XAttribute writes doubles culture-invariantly, which matches the invariant parse in
            // FromXml.
            onePoint.SetAttributeValue("X", P.X);
            onePoint.SetAttributeValue("Y", P.Y);
            output.Add(onePoint);
        }
        return output;
    }

    public static PointSequence FromXml(XElement xelement)
    {
        // Reads every child element whatever its name; a child lacking an X or Y attribute throws.
        return new PointSequence(xelement.Elements().Select(p => new Vector2D(double.Parse(p.Attribute("X").Value, NumberFormatInfo.InvariantInfo), double.Parse(p.Attribute("Y").Value, NumberFormatInfo.InvariantInfo))).ToList());
    }
}

internal sealed class MovableItem
{
    private BoundingBox2 _parentNode;
    private int _depthOrder;
    private Vector2D _position = Vector2D.Zero();
    private Vector2D _anchor = Vector2D.Zero();
    private AffineMatrix _transform = new AffineMatrix();

    public MovableItem()
    {
    }

    public Vector2D GetPosition()
    {
        return this._position;
    }

    public void SetPosition(Vector2D position)
    {
        _position = position;
    }

    public Vector2D GetAnchor()
    {
        return this._anchor;
    }

    public void SetAnchor(Vector2D anchor)
    {
        _anchor = anchor;
    }

    public BoundingBox2 GetParentNode()
    {
        return this._parentNode;
    }

    public void SetParentNode(BoundingBox2 parentNode)
    {
        _parentNode = parentNode;
    }

    public AffineMatrix GetTransform()
    {
        return this._transform;
    }

    public void SetTransform(AffineMatrix transform)
    {
        _transform = transform;
    }

    public int GetDepthOrder()
    {
        return this._depthOrder;
    }

    public void SetDepthOrder(int depthOrder)
    {
        _depthOrder = depthOrder;
    }

    /// <summary>
    /// Shifts position, anchor, transform and parent box by the same offset. The transform gets the
    /// translation appended, and the parent box is changed in place, so any other holder of that
    /// box sees the move.
    /// </summary>
    public void Translate(Vector2D offset)
    {
        SetPosition(GetPosition() + offset);
        SetAnchor(GetAnchor() + offset);
        GetTransform().Append(AffineMatrix.CreateTranslation(offset.X, offset.Y));
        if (GetParentNode() != null)
        {
            GetParentNode().Min += offset;
            GetParentNode().Max += offset;
        }
    }
}
