/*
 * Loads an XML document, an XElement or plain text from a path. If the lowercased file extension
 * equals a pooled string, the file is opened as a zip archive and only its first entry is read.
 * The archive and entry stream are disposed once loading finishes. Any other file is read directly
 * from disk.
 */
using System;
using System.IO;
using System.Xml.Linq;
using System.Xml;
using System.IO.Compression;

internal sealed class DocumentLoader {
private static bool IsZipped(string path) {
return Path.GetExtension(path).ToLower() == StringPool.GetString(744474514);
}

public static XmlDocument LoadXmlDocument(string path) {
var document = new XmlDocument();
if(IsZipped(path)) {
// An archive with no entries throws on the Entries[0] index before anything is loaded.
using (ZipArchive archive = ZipFile.Open(path, ZipArchiveMode.Read))
using (Stream stream = archive.Entries[0].Open())
document.Load(stream);
} else {
document.Load(path);
}
return document;
}

public static XElement LoadXElement(string path) {
XElement element;
if(IsZipped(path)) {
using (ZipArchive archive = ZipFile.Open(path, ZipArchiveMode.Read))
using (Stream stream = archive.Entries[0].Open())
element = XElement.Load(stream);
} else {
element = XElement.Load(path);
}

return element;
}

public static string ReadText(string path) {
string text;
if(IsZipped(path)) {
using (ZipArchive archive = ZipFile.Open(path, ZipArchiveMode.Read))
using (Stream stream = archive.Entries[0].Open())
using (StreamReader reader = new StreamReader(stream))
text = reader.ReadToEnd();
} else {
text = File.ReadAllText(path);
}
return text;
}
}
