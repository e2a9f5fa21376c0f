/*
 * Abstract base for drawing elements that are read from and written to XML, with a lazily cached
 * bounding box. Subclasses supply bounds via InitState, and ApplyState merges the cached result
 * into a caller's box until ClearState or SetState replaces it. TypeNames maps each element type
 * to its XML element name for writing, and FromXml maps a name back to the matching subclass
 * parser. The JoinItems helpers build separator-joined text from lists, optionally indented by
 * depth.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.Linq;

/// <summary>
/// 可从XML读取和写入的图元基类
/// </summary>
internal abstract class XmlElementBase2
{
    // 缓存的包围盒
    private protected BoundingBox3 cachedContext;
    public int Order;
    public int Depth;
    public uint? OptionalColor;

    public abstract void ApplyEntry(Point2D point);
    public abstract void ApplyScalar(double value);
    public abstract void ApplyScalarAt(double value, Point2D point);
    /// <summary>
    /// Fills a fresh box with this element's extent; ApplyState calls it only when no box is
    /// cached.
    /// </summary>
    public abstract void InitState(BoundingBox3 bounds);
    public abstract void CollectEntries(ref List<Point2D> points, ref List<int> indices, BoundingBox3 bounds);
    public abstract XElement ToElement(bool flag, int depth);
    public abstract bool IsReady();

    // 图元类型与XML元素名称的对应关系
    public static readonly Dictionary<Type, string> TypeNames = new Dictionary<Type, string>
    {
        { typeof(ArcElement), StringPool.GetString(744472614) },
        { typeof(EllipticArc), StringPool.GetString(744472668) },
        { typeof(DualValue), StringPool.GetString(744472650) },
        { typeof(Segment), StringPool.GetString(744480976) },
        { typeof(Marker), StringPool.GetString(744472701) },
        { typeof(ElementGroup), StringPool.GetString(744472687) },
        { typeof(BoundsShape), StringPool.GetString(744473314) },
        { typeof(Annotation2), StringPool.GetString(744472734) },
        { typeof(PolygonShape), StringPool.GetString(744472725) },
        { typeof(SourceFile), StringPool.GetString(744473415) },
        { typeof(CurveElement), StringPool.GetString(744472712) },
        { typeof(ReferenceElement), StringPool.GetString(744472758) },
        { typeof(ElementVisitor), StringPool.GetString(744472738) },
    };

    // 将缓存的包围盒合并到指定包围盒中
    public void ApplyState(BoundingBox3 bounds)
    {
        // The box is computed once and reused on later calls; ClearState forces a recompute, and
        // SetState can supply one directly.
        if (this.cachedContext == null)
        {
            this.cachedContext = new BoundingBox3();
            this.InitState(this.cachedContext);
        }
        bounds.Extend(this.cachedContext);
    }

    // 设置缓存的包围盒
    public void SetState(BoundingBox3 bounds)
    {
        // The given box becomes the cache as is, so InitState is skipped until ClearState runs.
        this.cachedContext = bounds;
    }

    // 清除缓存的包围盒
    public void ClearState()
    {
        this.cachedContext = null;
    }

    // 获取图元对应的XML元素名称
    public static string GetTypeName(XmlElementBase2 element)
    {
        // Walks from the runtime type up through base classes, so a subclass with no entry takes
        // the name of its nearest registered ancestor; the walk stops before this base class and
        // yields null if nothing matches.
        for (Type type = element.GetType(); type != null && type != typeof(XmlElementBase2); type = type.BaseType)
        {
            string name;
            if (TypeNames.TryGetValue(type, out name))
            {
                return name;
            }
        }
        return null;
    }

    // 根据XML元素名称创建图元
    public static XmlElementBase2 FromXml(XElement element, int depth)
    {
        if (element.NodeType != XmlNodeType.Element)
        {
            return null;
        }
        // Only the local name is compared, so any namespace is ignored; the names checked are the
        // same pool keys used in TypeNames, and an unmatched name falls through to null.
        string name = element.Name.LocalName;
        if (name == StringPool.GetString(744472614))
        {
            return ArcElement.FromXml4(element, depth);
        }
        if (name == StringPool.GetString(744472668))
        {
            return EllipticArc.FromXml2(element, depth);
        }
        if (name == StringPool.GetString(744472650))
        {
            // This parser and those for Marker, SourceFile, ReferenceElement and ElementVisitor
            // take no depth argument, unlike the other branches.
            return DualValue.FromXElement(element);
        }
        if (name == StringPool.GetString(744480976))
        {
            return Segment.FromXml7(element, depth);
        }
        if (name == StringPool.GetString(744472701))
        {
            return Marker.FromXml(element);
        }
        if (name == StringPool.GetString(744472687))
        {
            return ElementGroup.FromXml3(element, depth);
        }
        if (name == StringPool.GetString(744473314))
        {
            return BoundsShape.Parse(element, depth);
        }
        if (name == StringPool.GetString(744472734))
        {
            return Annotation2.FromXml5(element, depth);
        }
        if (name == StringPool.GetString(744472725))
        {
            return PolygonShape.FromXml6(element, depth);
        }
        if (name == StringPool.GetString(744473415))
        {
            return SourceFile.Parse(element);
        }
        if (name == StringPool.GetString(744472712))
        {
            return CurveElement.Parse(element, depth);
        }
        if (name == StringPool.GetString(744472758))
        {
            return ReferenceElement.Parse(element);
        }
        if (name == StringPool.GetString(744472738))
        {
            return ElementVisitor.FromXml(element);
        }
        return null;
    }

    // 拼接列表中的所有元素
    public static string JoinItems<T>(List<T> items)
    {
        StringBuilder builder = new StringBuilder();
        // The separator goes before every item except the first, so an empty list gives an empty
        // string and a single item gives just its text.
        bool first = true;
        foreach (T item in items)
        {
            if (!first)
            {
                builder.Append(StringPool.GetString(744358018));
            }
            first = false;
            builder.Append(item.ToString());
        }
        return builder.ToString();
    }

    // 按缩进层级拼接所有点
    public static string JoinItems(List<Point2D> points, int depth)
    {
        StringBuilder builder = new StringBuilder();
        bool first = true;
        // The indent is built once and handed to every point's Format call.
        string indent = MakeIndent(depth);
        foreach (Point2D point in points)
        {
            if (!first)
            {
                builder.Append(StringPool.GetString(744358018));
            }
            first = false;
            builder.Append(point.Format(indent));
        }
        return builder.ToString();
    }

    // 生成指定层级的缩进
    internal static string MakeIndent(int depth)
    {
        // A fixed pool prefix followed by one '#' per level, so depth 3 gives the prefix plus
        // "###"; a negative depth makes the string constructor throw ArgumentOutOfRangeException.
        return StringPool.GetString(744472780) + new string('#', depth);
    }
}
