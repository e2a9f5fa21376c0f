/*
 * Defines a LinkedFile node with fixed element and local names. Its PDF XML is the base element
 * plus one extra attribute holding the integer given at construction.
 */
using System.Xml.Linq;

internal sealed class IntAttributeNode : LinkedFile
{
	private readonly int _rgb;

	public IntAttributeNode(string name, int rgb)
		: base(name)
	{
		_rgb = rgb;
	}

	public override string GetElementName()
	{
		return StringPool.GetString(744387662);
	}

	public override string GetLocalName()
	{
		return StringPool.GetString(744387649);
	}

	public override XElement ToXmlForPdf(Vector32 origin)
	{
		XElement xElement = base.ToXmlForPdf(origin);
		xElement.SetAttributeValue(StringPool.GetString(744385503), _rgb);
		return xElement;
	}
}
