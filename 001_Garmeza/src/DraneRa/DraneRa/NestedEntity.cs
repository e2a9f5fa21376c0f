using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;

/// <summary>
/// One entry of a drawing's outline (bookmarks): its level in the tree, the point of the drawing it leads to and its title,
/// read from a "V level x y ...:title" record of the drawing converter.
/// </summary>
internal sealed class NestedEntity
{
	public int Level;
	public string Title = string.Empty;
	public Vector2D Target;
	public List<NestedEntity> Children = new List<NestedEntity>();

	public static NestedEntity Parse(string[] tokens, string line)
	{
		NestedEntity entity = new NestedEntity();
		entity.Level = int.Parse(tokens[1], NumberFormats.Invariant);
		int titleStart = line.IndexOf(':');
		entity.Title = titleStart >= 0 ? line.Substring(titleStart + 1) : string.Empty;
		double x;
		double y;
		if (tokens.Length > 3
			&& double.TryParse(tokens[2], NumberStyles.Float, NumberFormats.Invariant, out x)
			&& double.TryParse(tokens[3], NumberStyles.Float, NumberFormats.Invariant, out y))
		{
			entity.Target = new Vector2D(x, y);
		}
		return entity;
	}

	public void Move(Vector2D offset)
	{
		Target += offset;
		Children.ForEach(child => child.Move(offset));
	}

	public void Scale(double factor)
	{
		Target *= factor;
		Children.ForEach(child => child.Scale(factor));
	}

	public void Rotate(double angle, Vector2D center)
	{
		Target = Target.RotatedAround(angle, center);
		Children.ForEach(child => child.Rotate(angle, center));
	}

	public XElement ToXml()
	{
		XElement element = new XElement("item",
			new XAttribute("title", Title ?? string.Empty),
			new XAttribute("x", Target.X.ToString(CultureInfo.InvariantCulture)),
			new XAttribute("y", Target.Y.ToString(CultureInfo.InvariantCulture)));
		foreach (NestedEntity child in Children)
		{
			element.Add(child.ToXml());
		}
		return element;
	}

	public static NestedEntity FromXml(XElement element, int level)
	{
		NestedEntity entity = new NestedEntity { Level = level, Title = (string)element.Attribute("title") ?? string.Empty };
		entity.Target = new Vector2D(
			double.Parse((string)element.Attribute("x") ?? "0", CultureInfo.InvariantCulture),
			double.Parse((string)element.Attribute("y") ?? "0", CultureInfo.InvariantCulture));
		foreach (XElement child in element.Elements("item"))
		{
			entity.Children.Add(FromXml(child, level + 1));
		}
		return entity;
	}
}
