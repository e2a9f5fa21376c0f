using System.IO;
using System.IO.Compression;
using System.Text;

internal sealed class ZipPackageWriter
{
    private ZipArchive _archive;

    //If True = replace an existing file, if False = update it; a missing file is created.
    public ZipPackageWriter(string zipPath, bool remove)
    {
        if (remove && File.Exists(zipPath))
            File.Delete(zipPath);

        if (!File.Exists(zipPath))
            this._archive = ZipFile.Open(zipPath, ZipArchiveMode.Create, new UTF8Encoding());
        else
            this._archive = ZipFile.Open(zipPath, ZipArchiveMode.Update, new UTF8Encoding());
    }

    public void Close()
    {
        if (this._archive != null)
            this._archive.Dispose();
        this._archive = null;
    }

    public void AddFile(string filePathOnServer, string filePathOnTekla)
    {
        ZipFileExtensions.CreateEntryFromFile(this._archive, filePathOnServer, filePathOnTekla,
                                              CompressionLevel.Optimal);
    }
}
