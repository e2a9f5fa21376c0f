/*
 * Converts XmlModelBase-derived models to and from XML strings with XmlSerializer. Serialize
 * writes the model's runtime type with no XML declaration and no namespace attributes, and
 * Deserialize reads the text back as T. Both return null or default for null input.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;

internal static class XmlHelper<T> where T : XmlModelBase
{
    public static string Serialize(T model)
    {
        if (model == null)
        {
            return null;
        }
        // Uses the runtime type rather than T so the fields of a derived model are written; a
        // serializer built for T alone would reject an undeclared subtype.
        XmlSerializer xmlSerializer = new XmlSerializer(model.GetType());
        XmlWriterSettings settings = new XmlWriterSettings
        {
            OmitXmlDeclaration = true
        };
        XmlSerializerNamespaces xmlSerializerNamespaces = new XmlSerializerNamespaces();
        string result;
        using (StringWriter stringWriter = new StringWriter())
        {
            using (XmlWriter xmlWriter = XmlWriter.Create(stringWriter, settings))
            {
                // Mapping an empty prefix to an empty namespace stops the serializer from adding
                // the default xsi and xsd declarations to the root.
                xmlSerializerNamespaces.Add(string.Empty, string.Empty);
                xmlSerializer.Serialize(xmlWriter, model, xmlSerializerNamespaces);
                result = stringWriter.ToString();
            }
        }
        return result;
    }

    public static T Deserialize(string xml)
    {
        if (xml == null)
        {
            return default(T);
        }
        XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
        XmlReaderSettings readerSettings = new XmlReaderSettings
        {
            DtdProcessing = DtdProcessing.Prohibit,
            XmlResolver = null
        };
        T result;
        using (StringReader stringReader = new StringReader(xml))
        {
            using (XmlReader xmlReader = XmlReader.Create(stringReader, readerSettings))
            {
                result = (T)((object)xmlSerializer.Deserialize(xmlReader));
            }
        }
        return result;
    }
}
