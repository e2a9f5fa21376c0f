/*
 * Reads XML or plain text from a path. If the extension matches the looked-up zip extension, it
 * reads the first entry of the archive instead of the file itself. All three loaders share
 * IsZipFile for that choice.
 */
using System.IO;
using System.IO.Compression;
using System.Xml;
using System.Xml.Linq;

internal sealed class CompressedFileReader
{
	/// <summary>
	/// The extension is lowercased before comparing, so upper-case extensions match as long as the
	/// looked-up value is lowercase.
	/// </summary>
	private static bool IsZipFile(string path)
		=> Path.GetExtension(path).ToLower() == StringTable.Get(-260630946);

	public static XmlDocument LoadXmlDocument(string path)
	{
		XmlDocument document = new XmlDocument();
		if (IsZipFile(path))
		{
			// Only Entries[0] is read and any other entries are ignored. An archive with no
			// entries makes the indexer throw.
			using (ZipArchive archive = ZipFile.Open(path, ZipArchiveMode.Read))
			using (Stream stream = archive.Entries[0].Open())
			{
				// Loading must finish inside the using block, because the entry stream and archive
				// are disposed when it ends.
				document.Load(stream);
				return document;
			}
		}
		document.Load(path);
		return document;
	}

	public static XElement LoadXElement(string path)
	{
		if (IsZipFile(path))
		{
			using (ZipArchive archive = ZipFile.Open(path, ZipArchiveMode.Read))
			using (Stream stream = archive.Entries[0].Open())
			{
				return XElement.Load(stream);
			}
		}
		return XElement.Load(path);
	}

	public static string LoadText(string path)
	{
		if (IsZipFile(path))
		{
			using (ZipArchive archive = ZipFile.Open(path, ZipArchiveMode.Read))
			using (Stream stream = archive.Entries[0].Open())
			using (StreamReader reader = new StreamReader(stream))
			{
				return reader.ReadToEnd();
			}
		}
		return File.ReadAllText(path);
	}
}
