/*
 * XML element subclass whose element is named "Model"; serialization is left to the base class.
 */
using System.Xml.Linq;

internal sealed class DefaultXmlNode : XmlElementBase
{
    public override string GetElementName()
    {
        return "Model";
    }

    public override XElement ToXml()
    {
        return base.ToXml();
    }
}
