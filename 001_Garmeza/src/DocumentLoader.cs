/*
 * Reads a file as an XmlDocument, an XElement or plain text. If the file's extension matches the
 * archive extension from the resource table, the file is opened as a zip archive and only its
 * first entry is read. Each method does the same archive test and disposes the archive and the
 * entry stream before returning.
 */
using System;
using System.IO.Compression;
using System.Xml;
using System.Xml.Linq;
using System.IO;

sealed class DocumentLoader
{
    /// <summary>
    /// The extension is lowercased with the current culture, so a path whose extension differs only
    /// in case still counts as an archive.
    /// </summary>
    private static bool IsArchive(string path) => Path.GetExtension(path).ToLower() == ResourceStrings.LookupString(-337310621);

    public static XmlDocument LoadXmlDocument(string path)
    {
        XmlDocument document = new XmlDocument();
        // With no resolver, loading does not fetch external DTDs or entities referenced by the
        // document.
        document.XmlResolver = null;
        if (IsArchive(path))
        {
            using (var archive = ZipFile.Open(path, ZipArchiveMode.Read))
            {
                // Only the first entry is read. An empty archive makes Entries[0] throw.
                using (Stream stream = archive.Entries[0].Open())
                {
                    document.Load(stream);
                }
            }
        }
        else
        {
            document.Load(path);
        }
        return document;
    }

    public static XElement LoadXElement(string path)
    {
        XElement element;
        if (IsArchive(path))
        {
            using (var archive = ZipFile.Open(path, ZipArchiveMode.Read))
            {
                using (Stream stream = archive.Entries[0].Open())
                {
                    var loaded = XElement.Load(stream);
                    element = loaded;
                }
            }
        }
        else
        {
            element = XElement.Load(path);
        }
        return element;
    }

    public static string ReadAllText(string path)
    {
        string ret;
        if (IsArchive(path))
        {
            using (var archive = ZipFile.Open(path, ZipArchiveMode.Read))
            {
                using (Stream stream = archive.Entries[0].Open())
                {
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        ret = reader.ReadToEnd();
                    }
                }
            }
        }
        else
        {
            ret = File.ReadAllText(path);
        }

        return ret;
    }
}
