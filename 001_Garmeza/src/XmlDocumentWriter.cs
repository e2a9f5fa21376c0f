using System.Xml.Linq;

internal sealed class XmlDocumentWriter : IMessageSink
{
    private readonly XElement root;

    private readonly XDocument document = new XDocument(new XDeclaration(ResourceStrings.LookupString(-337330860), ResourceStrings.LookupString(-337330866), ResourceStrings.LookupString(-337330878)));

    public XmlDocumentWriter(GeoLocation location)
    {
        root = location.ToXElement();
        GetDocument().Add(root);
    }

    public XDocument GetDocument()
    {
        return document;
    }

    public void HandleNode(ModelNode node)
    {
        root.Add(node.ToXElement());
    }

    public void Handle(string message)
    {
        root.Add(new XComment(message));
    }
}
