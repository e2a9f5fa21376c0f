/*
 * Opens a zip file for adding entries, with UTF-8 entry names. A missing file is created, and an
 * existing one is opened for update unless overwrite deletes it first. Close disposes the archive
 * and drops the reference.
 */
using System.IO.Compression;
using System.IO;
using System.Text;

internal sealed class ZipArchiveWriter {
private ZipArchive archive;
public ZipArchiveWriter (string path, bool overwrite) {
if (overwrite && File.Exists(path))
File.Delete(path);

if (!File.Exists(path))
archive = ZipFile.Open(path, ZipArchiveMode.Create, new UTF8Encoding());
else
archive = ZipFile.Open(path, ZipArchiveMode.Update, new UTF8Encoding());
}

public void Close() {
if (archive != null)
archive.Dispose();

archive = null;
}

public void AddFile(string sourcePath, string entryName) {
// Each file is compressed at the Optimal level under the given entry name.
ZipFileExtensions.CreateEntryFromFile(archive, sourcePath, entryName, CompressionLevel.Optimal);
}
}
