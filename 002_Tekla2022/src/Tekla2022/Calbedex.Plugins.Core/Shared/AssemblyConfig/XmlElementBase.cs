using System.Xml.Linq;

/// <summary>
/// A node of an XML settings document: it names its element, and writes itself as that element.
/// </summary>
internal abstract class XmlElementBase
{
    public abstract string GetElementName();

    public virtual XElement ToXml()
    {
        return new XElement(GetElementName());
    }
}
