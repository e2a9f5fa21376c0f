/*
 * ElementGroup is a composite node of XmlElementBase2 elements, so a group behaves like a single
 * element. Each call to ApplyEntry, either ApplyScalar overload, InitState or CollectEntries is
 * passed on to every child in list order. FromXml3 builds a group by turning nested XML elements
 * into children, and CreateEmpty builds one with no children. ToElement writes the group back as a
 * CompositeComponent element that holds each child's own output. The constructor keeps the list it
 * is given rather than a copy, so later changes to that list show up in the group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

internal sealed class ElementGroup : XmlElementBase2
{
    public List<XmlElementBase2> Children;

    public ElementGroup(List<XmlElementBase2> components, int id, int outerId)
    {
        this.Children = components;
        this.Order = id;
        this.Depth = outerId;
    }

    public override string ToString()
    {
        // Children are written between a "-#" line and a "#-" marker, one child per line; an empty
        // group gives just the two markers.
        string text = "-#" + Environment.NewLine;
        foreach (XmlElementBase2 component in this.Children)
        {
            text = text + component.ToString() + Environment.NewLine;
        }
        text += "#-";
        return text;
    }

    public override void ApplyEntry(Point2D point)
    {
        foreach (XmlElementBase2 component in this.Children)
        {
            component.ApplyEntry(point);
        }
    }

    public override void ApplyScalar(double offset)
    {
        foreach (XmlElementBase2 component in this.Children)
        {
            component.ApplyScalar(offset);
        }
    }

    public override void ApplyScalar(double offset, Point2D direction)
    {
        foreach (XmlElementBase2 component in this.Children)
        {
            component.ApplyScalar(offset, direction);
        }
    }

    public override void InitState(BoundingBox3 box)
    {
        foreach (XmlElementBase2 component in this.Children)
        {
            component.InitState(box);
        }
    }

    public override void CollectEntries(ref List<Point2D> points, ref List<int> indices, BoundingBox3 box)
    {
        foreach (XmlElementBase2 component in this.Children)
        {
            component.CollectEntries(ref points, ref indices, box);
        }
    }

    /// <summary>
    /// The args are ignored; the group always gets order 0 and depth -1.
    /// </summary>
    public static ElementGroup CreateEmpty(string[] args)
    {
        return new ElementGroup(new List<XmlElementBase2>(), 0, -1);
    }

    public override XElement ToElement(bool debug, int decimalplaces = 5)
    {
        XElement xelement = new XElement("CompositeComponent");
        if (debug)
        {
            // The id attribute carries Depth, which is the outerId given at creation, and is
            // written only in debug mode.
            xelement.SetAttributeValue("id", this.Depth.ToString());
        }
        foreach (XmlElementBase2 component in this.Children)
        {
            xelement.Add(component.ToElement(debug, decimalplaces));
        }
        return xelement;
    }

    public override bool IsReady()
    {
        return false;
    }

    internal static ElementGroup FromXml3(XElement element, int outerId)
    {
        List<XmlElementBase2> list = new List<XmlElementBase2>();
        // Descendants walks every nesting level, not just direct children, so an element inside a
        // nested one is also offered to XmlElementBase2.FromXml; descendants for which that
        // returns null are skipped.
        using (List<XElement>.Enumerator enumerator = element.Descendants().ToList<XElement>().GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                XElement descendant = enumerator.Current;
                XmlElementBase2 component = XmlElementBase2.FromXml(descendant, outerId);
                if (component != null)
                {
                    list.Add(component);
                }
            }
        }
        return new ElementGroup(list, 0, outerId);
    }
}
