using System;

internal static class XmlWriterExtensions
{
    public static void WriteElement(this System.Xml.XmlWriter writer, string elementName, Action action)
    {
        writer.WriteStartElement(elementName);
        action.Invoke();
        writer.WriteEndElement();
    }
}
