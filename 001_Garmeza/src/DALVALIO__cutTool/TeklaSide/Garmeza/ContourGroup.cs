/*
 * Groups form elements so that a move, scale, rotate, layout or point-collection call on the group
 * is passed to each child in list order, with all children sharing the same bounds and output
 * lists. ToXml writes a group element with each child's XML nested inside it, and ParseChildren
 * rebuilds a group from XML.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

internal sealed class ContourGroup : FormElement
{
	public List<FormElement> Children;

	public ContourGroup(List<FormElement> children, int depth, int order)
	{
		this.Children = children;
		this.Depth = depth;
		this.Order = order;
	}

	public override string ToString()
	{
		string text = ResourceStrings.LookupString(-337312540);
		foreach (FormElement child in this.Children)
		{
			// The separator follows every child, including the last one.
			text = text + child.ToString() + ResourceStrings.LookupString(-337367624);
		}
		text += ResourceStrings.LookupString(-337312559);
		return text;
	}

	public override void AddAssembly(Vector2D offset)
	{
		foreach (FormElement child in this.Children)
		{
			child.AddAssembly(offset);
		}
	}

	public override void SetScale(double factor)
	{
		foreach (FormElement child in this.Children)
		{
			child.SetScale(factor);
		}
	}

	public override void ScaleAssembly(double angle, Vector2D center)
	{
		foreach (FormElement child in this.Children)
		{
			child.ScaleAssembly(angle, center);
		}
	}

	public override void CalculateLayout(BoundingBox2 bounds)
	{
		foreach (FormElement child in this.Children)
		{
			child.CalculateLayout(bounds);
		}
	}

	public override void CollectItems(ref List<Vector2D> points, ref List<int> depths, BoundingBox2 bounds)
	{
		foreach (FormElement child in this.Children)
		{
			child.CollectItems(ref points, ref depths, bounds);
		}
	}

	public static ContourGroup CreateEmpty(string[] values)
	{
		// The values argument is not read; the group starts empty with depth 0 and order -1.
		return new ContourGroup(new List<FormElement>(), 0, -1);
	}

	public override XElement ToXml(bool includeOrder, int precision = 5)
	{
		XElement element = new XElement(ResourceStrings.LookupString(-337310856));
		if (includeOrder)
		{
			element.SetAttributeValue(ResourceStrings.LookupString(-337310663), this.Order.ToString());
		}
		foreach (FormElement child in this.Children)
		{
			element.Add(child.ToXml(includeOrder, precision));
		}
		return element;
	}

	public override bool IsValid()
	{
		return false;
	}

	internal static ContourGroup ParseChildren(XElement element, int order)
	{
		List<FormElement> children = new List<FormElement>();
		// Descendants returns elements at every nesting level, so all nested elements end up in
		// this one flat child list; elements for which ParseElement returns null are skipped.
		foreach (XElement descendant in element.Descendants().ToList())
		{
			FormElement item = ParseElement(descendant, order);
			if (item == null)
			{
				continue;
			}
			children.Add(item);
		}
		return new ContourGroup(children, 0, order);
	}
}
