/*
 * Reads a named resource from an XML element as bytes or a stream.
 */
using System.IO;
using System.Xml.Linq;

internal interface IResourceReader {
    byte[] ReadBytes(XElement element, string name);

    Stream OpenStream(XElement element, string name);
}
