using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;

/// <summary>
/// Klasse die einen Link-Knoten mit Unterknoten darstellt
/// </summary>
internal sealed class LinkNode
{
	public string label;
	public string target;
	public Point2D position;
	public Bridge.LinkType linkType;
	public List<LinkNode> children = new List<LinkNode>();

	/// <summary>
	/// Konstruktor
	/// </summary>
	/// <param name="linkTyp"></param>
	/// <param name="text"></param>
	/// <param name="target"></param>
	public LinkNode(Bridge.LinkType linkTyp, String text, String target)
	{
		this.linkType = linkTyp;
		this.label = text;
		if (linkTyp == Bridge.LinkType.GoTo)
		{
			string[] tmp = target.Split('/');
			Double x = Double.Parse(tmp[1], CultureInfo.InvariantCulture);
			Double y = Double.Parse(tmp[2], CultureInfo.InvariantCulture);
			this.position = new Point2D(x, y);
		}
		this.target = target;
	}

	/// <summary>
	/// Methode zum erstellen eines Knotens
	/// </summary>
	/// <param name="parts"></param>
	/// <param name="data"></param>
	/// <returns></returns>
	public static LinkNode Parse(String[] parts, String data)
	{
		int cnt = 2;
		int start = data.IndexOf(StringPool.GetString(744373407)) + 1;
		String text = BoundsShape.Base64Decode(data.Substring(start, int.Parse(parts[3])), StringPool.GetString(744473030));
		String target = BoundsShape.Base64Decode(data.Substring(start + int.Parse(parts[3]) + cnt), StringPool.GetString(744473030));
		Bridge.LinkType linkType = (Bridge.LinkType)Enum.Parse(typeof(Bridge.LinkType), parts[2]);
		if (linkType == Bridge.LinkType.GoTo)
		{
			if (string.IsNullOrEmpty(target)) linkType = Bridge.LinkType.Unsupported;
		}
		return new LinkNode(linkType, text, target);
	}

	/// <summary>
	/// Methode um Versatz zu vergeben
	/// </summary>
	/// <param name="shift"></param>
	public void Translate(Point2D shift)
	{
		if (linkType == Bridge.LinkType.GoTo) position += shift;
		foreach (LinkNode child in children) child.Translate(shift);
	}

	/// <summary>
	/// Methode um zu skalieren
	/// </summary>
	/// <param name="factor"></param>
	public void Scale(double factor)
	{
		if (linkType == Bridge.LinkType.GoTo) position *= factor;
		foreach (LinkNode child in children) child.Scale(factor);
	}

	/// <summary>
	/// Methode um um einen Punkt zu drehen
	/// </summary>
	/// <param name="angle"></param>
	/// <param name="center"></param>
	public void Rotate(double angle, Point2D center)
	{
		if (linkType == Bridge.LinkType.GoTo) position = position.RotatedAround(angle, center);
		foreach (LinkNode child in children) child.Rotate(angle, center);
	}

	/// <summary>
	/// Methode zum Schreiben als XML
	/// </summary>
	/// <param name="decimals"></param>
	/// <returns></returns>
	public XElement ToXml(int decimals)
	{
		if (linkType == Bridge.LinkType.GoTo)
		{
			string format = XmlElementBase2.MakeIndent(decimals);
			string[] tmp = target.Split('/');
			target = tmp[0] + StringPool.GetString(744416573) + position.X.ToString(format, CultureInfo.InvariantCulture)
				+ StringPool.GetString(744416573) + position.Y.ToString(format, CultureInfo.InvariantCulture);
		}
		XElement element = new XElement(StringPool.GetString(744473083),
			new XAttribute(StringPool.GetString(744384878), linkType.ToString()),
			new XAttribute(StringPool.GetString(744473137), FileCatalog.Base64Encode(label, StringPool.GetString(744417011))),
			new XAttribute(StringPool.GetString(744473066), target));
		foreach (LinkNode child in children) element.Add(child.ToXml(decimals));
		return element;
	}

	/// <summary>
	/// Methode zum Lesen aus XML
	/// </summary>
	/// <param name="element"></param>
	/// <returns></returns>
	internal static LinkNode FromXml(XElement element)
	{
		LinkNode node = new LinkNode(
			(Bridge.LinkType)Enum.Parse(typeof(Bridge.LinkType), element.Attribute(StringPool.GetString(744384878)).Value),
			BoundsShape.Base64Decode(element.Attribute(StringPool.GetString(744473137)).Value, StringPool.GetString(744417011)),
			element.Attribute(StringPool.GetString(744473066)).Value);
		foreach (XElement child in element.Elements(StringPool.GetString(744473083))) node.children.Add(FromXml(child));
		return node;
	}
}
