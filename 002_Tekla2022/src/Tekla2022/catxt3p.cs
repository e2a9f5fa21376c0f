/// <summary>
/// Represents a linked file that also carries two integer type codes, a numeric amount, an optional
/// raw XML fragment and an optional public label, and adds them to the XML built by the base class.
/// ToXmlForPdf nests the fragment under its own name and writes the label, while ToXml renames the
/// fragment to a fixed pooled name and never writes the label.
/// </summary>
internal sealed class CachedPageElement : LinkedFile
{
	private readonly int primaryType;

	private readonly int secondaryType;

	private readonly double amount;

	private readonly string content;

	public string label;

	/// <summary>
	/// The value string is kept as text and only parsed when the element is serialized, so
	/// malformed XML passes the constructor and fails later in ToXml or ToXmlForPdf.
	/// </summary>
	public CachedPageElement(string name, int allUsedAllowableLoadTypes, int typeOfAllowableLoad, double allowableLoad, string value = null)
		: base(name)
	{
		primaryType = allUsedAllowableLoadTypes;
		secondaryType = typeOfAllowableLoad;
		amount = allowableLoad;
		content = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetElementName()
	{
		return StringPool.GetString(744385466);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetLocalName()
	{
		return StringPool.GetString(744385452);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetKind()
	{
		return StringPool.GetString(744385377);
	}

	public override System.Xml.Linq.XElement ToXmlForPdf(Vector32 roottag)
	{
		System.Xml.Linq.XElement xElement = base.ToXmlForPdf(roottag);
		xElement.SetAttributeValue(StringPool.GetString(744385503), primaryType);
		xElement.SetAttributeValue(StringPool.GetString(744385491), secondaryType);
		// The amount uses the invariant culture so the decimal separator in the output does not
		// follow the machine's regional settings.
		xElement.SetAttributeValue(StringPool.GetString(744385475), amount.ToString(StringPool.GetString(744385517), System.Globalization.CultureInfo.InvariantCulture));
		if (content != null)
		{
			// The fragment is parsed again on every call, and XElement.Parse throws if the text is
			// not well-formed XML.
			xElement.Add(System.Xml.Linq.XElement.Parse(content));
		}
		// A null, empty or whitespace-only label writes no attribute, so the attribute is absent
		// rather than blank.
		if (!string.IsNullOrWhiteSpace(label))
		{
			xElement.SetAttributeValue(StringPool.GetString(744385507), label);
		}
		return xElement;
	}

	public override System.Xml.Linq.XElement ToXml(string nestedName)
	{
		System.Xml.Linq.XElement xElement = base.ToXml(nestedName);
		xElement.SetAttributeValue(StringPool.GetString(744385503), primaryType);
		xElement.SetAttributeValue(StringPool.GetString(744385491), secondaryType);
		xElement.SetAttributeValue(StringPool.GetString(744385475), amount.ToString(StringPool.GetString(744385517), System.Globalization.CultureInfo.InvariantCulture));
		if (content != null)
		{
			System.Xml.Linq.XElement xElement2 = System.Xml.Linq.XElement.Parse(content);
			// The parsed element is renamed before it is added, so the child name stays the same
			// whatever root name the stored fragment has.
			xElement2.Name = StringPool.GetString(744384525);
			xElement.Add(xElement2);
		}
		return xElement;
	}
}
