/*
 * Turns SerializableModel objects into XML strings and back, writing no XML declaration and no
 * xsi/xsd namespace attributes; a null input on either side returns at once without touching the
 * serializer.
 */
using System.IO;
using System.Xml.Serialization;

internal static class XmlSerializationHelper<T> where T : SerializableModel
{
    public static string Serialize(T comItem)
    {
        if (comItem == null) return null;
        // Uses the runtime type, so a subclass writes its own members, while Deserialize builds
        // its serializer from typeof(T).
        var serializer = new XmlSerializer(comItem.GetType());
        var settings = new System.Xml.XmlWriterSettings { OmitXmlDeclaration = true };
        var emptyNamepsaces = new XmlSerializerNamespaces();
        using (var stringWriter = new StringWriter())
        using (var xmlWriter = System.Xml.XmlWriter.Create(stringWriter, settings))
        {
            // Mapping the empty prefix to the empty namespace stops the serializer from adding its
            // default namespace declarations.
            emptyNamepsaces.Add(string.Empty, string.Empty);
            serializer.Serialize(xmlWriter, comItem, emptyNamepsaces);
            return stringWriter.ToString();
        }
    }

    public static T Deserialize(string xml)
    {
        if (xml == null)
            return default(T);
        var serializer = new XmlSerializer(typeof(T));
        // A document that carries a DTD makes the read throw, and with no resolver no external
        // entities are fetched.
        var readerSettings = new System.Xml.XmlReaderSettings { DtdProcessing = System.Xml.DtdProcessing.Prohibit, XmlResolver = null };
        T result;
        using (var reader = new StringReader(xml))
        using (var xmlReader = System.Xml.XmlReader.Create(reader, readerSettings))
        {
            result = (T)serializer.Deserialize(xmlReader);
        }
        return result;
    }
}
