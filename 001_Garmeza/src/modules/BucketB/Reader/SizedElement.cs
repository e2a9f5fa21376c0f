/*
 * Describes a file reference carrying a width, height, distance and optional extra XML, and writes
 * them on top of the base element in two XML forms. ToXmlElement also writes Tag and adds the
 * extra XML as is, while ToXmlWithSource renames the extra element and leaves Tag out.
 */
using System.Xml.Linq;

internal sealed class SizedElement : FileReference2
{
    private readonly int width;

    private readonly int height;

    private readonly double distance;

    /// <summary>
    /// Custom XML info.
    /// </summary>
    private readonly string extraXml;

    /// <summary>
    /// Written only by ToXmlElement, and only when it holds non-whitespace text.
    /// </summary>
    public string Tag;

    public SizedElement(string source, int width, int height, double distance, string extraXml = null) : base(source)
    {
        this.width = width;
        this.height = height;
        this.distance = distance;
        this.extraXml = extraXml;
    }

    public override string GetAssetType()
    {
        return ResourceStrings.LookupString(-337338216);
    }

    public override string GetDocumentTag()
    {
        return ResourceStrings.LookupString(-337338226);
    }

    public override string GetLinkTag()
    {
        return ResourceStrings.LookupString(-337338301);
    }

    public override XElement ToXmlElement(Vector3D position)
    {
        XElement result = base.ToXmlElement(position);

        result.SetAttributeValue(ResourceStrings.LookupString(-337338115), this.width);
        result.SetAttributeValue(ResourceStrings.LookupString(-337338127), this.height);

        // Invariant culture keeps the decimal separator a period whatever the machine's regional
        // settings.
        result.SetAttributeValue(ResourceStrings.LookupString(-337338143), this.distance.ToString(ResourceStrings.LookupString(-337338161), System.Globalization.CultureInfo.InvariantCulture));

        if (this.extraXml != null)
        {
            // Parsed on each call, so every output gets its own element; extraXml is not checked
            // in the constructor, and malformed text throws XmlException here.
            result.Add(XElement.Parse(this.extraXml));
        }

        if (!string.IsNullOrWhiteSpace(this.Tag))
        {
            result.SetAttributeValue(ResourceStrings.LookupString(-337338175), this.Tag);
        }
        return result;
    }

    public override XElement ToXmlWithSource(string title)
    {
        XElement result = base.ToXmlWithSource(title);

        // SetAttributeValue replaces an attribute of the same name already written by the base
        // method.
        result.SetAttributeValue(ResourceStrings.LookupString(-337338115), this.width);
        result.SetAttributeValue(ResourceStrings.LookupString(-337338127), this.height);

        result.SetAttributeValue(ResourceStrings.LookupString(-337338143), this.distance.ToString(ResourceStrings.LookupString(-337338161), System.Globalization.CultureInfo.InvariantCulture));

        if (this.extraXml != null)
        {
            XElement xml = XElement.Parse(this.extraXml);
            xml.Name = ResourceStrings.LookupString(-337337553);
            result.Add(xml);
        }

        return result;
    }
}
