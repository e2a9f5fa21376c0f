/*
 * Wraps a callback's output in one named XML element by writing the start tag, then the callback's
 * nodes, then the end tag.
 */
#region Using directives
using System;
using System.Xml;
#endregion

internal static class XmlWriterExtensions
{
    public static void WriteElement(this XmlWriter writer, string elementName, Action innerNodeAdder)
    {
        writer.WriteStartElement(elementName);
        innerNodeAdder();
        writer.WriteEndElement();
    }
}
