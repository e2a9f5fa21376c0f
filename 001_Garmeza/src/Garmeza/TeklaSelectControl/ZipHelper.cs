/*
 * Copies files into new zip archive entries through a buffered stream copy that flushes the
 * destination periodically.
 */
using System;
using System.IO;
using System.IO.Compression;

internal static class StreamZipHelper {
    public static void CopyStream(System.IO.Stream source, System.IO.Stream destination) {
        int unflushed = 0;
        byte[] buffer = new byte[16384];
        int read = 0;
        while ((read = source.Read(buffer, 0, 16384)) > 0) {
            destination.Write(buffer, 0, read);
            unflushed += read;
            // The flush happens once more than 4,000,000 bytes are unflushed: with full
            // 16,384-byte reads that is on the 245th chunk, at 4,014,080 bytes.
            if (unflushed > 4000000) {
                destination.Flush();
                unflushed = 0;
            }
        }
    }

    internal static ZipArchive CreateZipArchive(string path) {
        return System.IO.Compression.ZipFile.Open(path, System.IO.Compression.ZipArchiveMode.Create);
    }

    internal static void AddFileToZip(ZipArchive archive, string filePath, Uri entryUri, System.IO.Compression.CompressionLevel level) {
        using (System.IO.FileStream fileStream = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read)) {
            // Absolute URIs name the entry by AbsoluteUri and relative ones by their original
            // string; the entry stream is closed before the source file.
            using (Stream destination = archive.CreateEntry(entryUri.IsAbsoluteUri ? entryUri.AbsoluteUri : entryUri.OriginalString, level).Open()) {
                CopyStream(fileStream, destination);
            }
        }
    }
}
