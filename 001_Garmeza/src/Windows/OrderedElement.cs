/*
 * OrderedElement is a file reference made from an upload guid and a version. Its asset type and
 * document tag come from resource strings, and it adds the version as an attribute to the base XML
 * element.
 */
using System.Xml.Linq;

internal sealed class OrderedElement : FileReference2
{
    private readonly int version;

    public OrderedElement(string uploadGuid, int version) : base(uploadGuid)
    {
        this.version = version;
    }

    public override string GetAssetType()
    {
        return ResourceStrings.LookupString(-337330324);
    }

    public override string GetDocumentTag()
    {
        return ResourceStrings.LookupString(-337330333);
    }

    public override XElement ToXmlElement(Vector3D context)
    {
        // The base class builds the element, and only the version attribute is added here.
        XElement element = base.ToXmlElement(context);
        element.SetAttributeValue(ResourceStrings.LookupString(-337338115), this.version);
        return element;
    }
}
