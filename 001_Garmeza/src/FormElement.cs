/*
 * Base class for drawable elements that can be read from and written to XML. Each element caches a
 * bounding box: the first AttachLayout fills it through the subclass's CalculateLayout and then
 * merges it into the caller's box, and SetLayout or ClearLayout replace or drop it. TypeNames maps
 * each concrete type to its XML element name, and ParseElement checks the same looked-up names to
 * choose the factory. Adding an element type therefore means updating both. The join helpers build
 * separator-delimited text for serialization.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.Linq;

abstract class FormElement
{
    /// <summary>
    /// Cached bounds. Null means not yet computed. Within this class, only ClearLayout or SetLayout
    /// reset it.
    /// </summary>
    private protected BoundingBox2 layout;
    public int Depth;
    public int Order;
    public uint? Revision;

    /// <summary>
    /// Keys must match the names tested in ParseElement, or written elements will not parse back.
    /// </summary>
    public static readonly Dictionary<Type, string> TypeNames = new Dictionary<Type, string>()
    {
        [typeof(CircularArc)] = ResourceStrings.LookupString(-337310921),
        [typeof(Arc)] = ResourceStrings.LookupString(-337310935),
        [typeof(PositionValue)] = ResourceStrings.LookupString(-337310949),
        [typeof(Segment)] = ResourceStrings.LookupString(-337302542),
        [typeof(SegmentRecord)] = ResourceStrings.LookupString(-337310966),
        [typeof(ContourGroup)] = ResourceStrings.LookupString(-337310856),
        [typeof(PathText)] = ResourceStrings.LookupString(-337311245),
        [typeof(LabelAnnotation)] = ResourceStrings.LookupString(-337310865),
        [typeof(Contour)] = ResourceStrings.LookupString(-337310878),
        [typeof(EmbeddedBlob)] = ResourceStrings.LookupString(-337311728),
        [typeof(BezierCurve)] = ResourceStrings.LookupString(-337310891),
        [typeof(LinkAnnotation)] = ResourceStrings.LookupString(-337310905),
        [typeof(ActionField)] = ResourceStrings.LookupString(-337310797),
    };

    public abstract void AddAssembly(Vector2D point);
    public abstract void SetScale(double scale);
    public abstract void ScaleAssembly(double scale, Vector2D origin);
    public abstract void CalculateLayout(BoundingBox2 bounds);
    public abstract void CollectItems(ref System.Collections.Generic.List<Vector2D> points, ref System.Collections.Generic.List<int> indices, BoundingBox2 bounds);
    public abstract System.Xml.Linq.XElement ToXml(bool includeAll, int level);
    public abstract bool IsValid();

    /// <summary>
    /// Computes the layout only when none is cached. Later calls merge the cached box even if the
    /// geometry has changed, until ClearLayout runs.
    /// </summary>
    public void AttachLayout(BoundingBox2 bounds)
    {
        if (layout == null)
        {
            layout = new BoundingBox2();
            CalculateLayout(layout);
        }
        bounds.Include(layout);
    }

    public void SetLayout(BoundingBox2 bounds)
    {
        // Stores the caller's object itself, so later changes to it alter the cache. A non-null
        // value also makes AttachLayout skip CalculateLayout.
        layout = bounds;
    }

    public void ClearLayout()
    {
        layout = null;
    }

    /// <summary>
    /// Walks from the runtime type up through its base types and stops before FormElement. The
    /// first registered type wins, so a subclass of Contour with no entry of its own gets Contour's
    /// name. Returns null when no type in the chain is registered.
    /// </summary>
    public static string GetTypeName(FormElement o)
    {
        for (Type t = o.GetType();
            t != null && t != typeof(FormElement);
            t = t.BaseType)
        {
            if (TypeNames.TryGetValue(t, out string value))
            {
                return value;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns null for a name it does not recognise. The flag f is passed only to the factories
    /// that take it.
    /// </summary>
    public static FormElement ParseElement(XElement e, int f)
    {
        if (e.NodeType != XmlNodeType.Element)
        {
            return null;
        }
        string name = e.Name.LocalName;
        if (name == ResourceStrings.LookupString(-337310921))
        {
            return CircularArc.FromXml(e, f);
        }
        if (name == ResourceStrings.LookupString(-337310935))
        {
            return Arc.FromXml(e, f);
        }
        if (name == ResourceStrings.LookupString(-337310949))
        {
            return PositionValue.FromElement(e);
        }
        if (name == ResourceStrings.LookupString(-337302542))
        {
            return Segment.FromXml(e, f);
        }
        if (name == ResourceStrings.LookupString(-337310966))
        {
            return SegmentRecord.FromXml(e);
        }
        if (name == ResourceStrings.LookupString(-337310856))
        {
            return ContourGroup.ParseChildren(e, f);
        }
        if (name == ResourceStrings.LookupString(-337311245))
        {
            return PathText.FromXml(e, f);
        }
        if (name == ResourceStrings.LookupString(-337310865))
        {
            return LabelAnnotation.FromXElement(e, f);
        }
        if (name == ResourceStrings.LookupString(-337310878))
        {
            return Contour.FromXml(e, f);
        }
        if (name == ResourceStrings.LookupString(-337311728))
        {
            return EmbeddedBlob.FromXElement(e);
        }
        if (name == ResourceStrings.LookupString(-337310891))
        {
            return BezierCurve.FromXElement(e, f);
        }
        if (name == ResourceStrings.LookupString(-337310905))
        {
            return LinkAnnotation.FromXml(e);
        }
        if (name == ResourceStrings.LookupString(-337310797))
        {
            return ActionField.FromXml(e);
        }
        return null;
    }

    /// <summary>
    /// The separator goes only between items. For [1, 2, 3] the result is 1, sep, 2, sep, 3; one
    /// item gives no separator, and an empty list gives an empty string.
    /// </summary>
    public static string JoinItems<T>(List<T> list)
    {
        StringBuilder sb = new StringBuilder();
        bool needsComma = false;
        foreach (T item in list)
        {
            if (needsComma)
            {
                sb.Append(ResourceStrings.LookupString(-337327200));
            }
            needsComma = true;
            sb.Append(item.ToString());
        }
        return sb.ToString();
    }

    /// <summary>
    /// Same joining as JoinItems, but each point is formatted by ToString3 with an indent built
    /// from centre.
    /// </summary>
    public static string JoinAssemblies(List<Vector2D> point, int centre)
    {
        StringBuilder sb = new StringBuilder();
        bool needsComma = false;
        string h = BuildIndent(centre);
        foreach (Vector2D p in point)
        {
            if (needsComma)
            {
                sb.Append(ResourceStrings.LookupString(-337327200));
            }
            needsComma = true;
            sb.Append(p.ToString3(h));
        }
        return sb.ToString();
    }

    /// <summary>
    /// A looked-up prefix followed by count copies of one fixed character. A count of 0 gives only
    /// the prefix, and a negative count makes the string constructor throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    internal static string BuildIndent(int count)
    {
        return ResourceStrings.LookupString(-337310823)
            + new string((char)(32 + 3), count);
    }
}
