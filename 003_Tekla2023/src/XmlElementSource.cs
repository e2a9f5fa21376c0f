/*
 * Element source whose label comes from the string table.
 */
using System.Xml.Linq;

internal sealed class XmlElementSource : ElementBase
{
    public override string GetLabel() => StringTable.GetString(-260659827);

    public override XElement BuildElement() => base.BuildElement();
}
