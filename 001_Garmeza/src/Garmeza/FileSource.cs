/*
 * Serializes a file-backed model node to XML, adding the file path and a salted MD5-based digest
 * of the file's contents as attributes. The constructor checks the path once, while ToXElement
 * reopens and hashes the file on every call.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

#nullable disable
internal abstract class FileSource : ModelNode
{
  public string FilePath;

  /// <summary>
  /// A null path throws ArgumentNullException, and an empty or whitespace-only path throws
  /// ArgumentException, so FilePath is never blank after construction.
  /// </summary>
  protected FileSource(string path)
  {
    if (path == null)
      throw new ArgumentNullException(ResourceStrings.LookupString(-337332499), ResourceStrings.LookupString(-337332512));
    if (string.IsNullOrEmpty(path) || string.IsNullOrWhiteSpace(path))
      throw new ArgumentException(ResourceStrings.LookupString(-337332537));
    this.FilePath = path;
  }

  private static byte[] HashSalt = Encoding.ASCII.GetBytes(ResourceStrings.LookupString(-337333984));

  public override XElement ToXElement()
  {
    XElement element = base.ToXElement();
    element.SetAttributeValue(ResourceStrings.LookupString(-337338190), (object) this.FilePath);
    // The file is read here, so a missing or unreadable file makes serialization throw from
    // File.OpenRead.
    element.SetAttributeValue(ResourceStrings.LookupString(-337338203), this.ComputeFileHash(this.FilePath));
    return element;
  }

  private string ComputeFileHash(string path)
  {
    using (MD5 md5 = MD5.Create())
    {
      FileStream fileStream = File.OpenRead(path);
      try
      {
        md5.ComputeHash(fileStream);
        md5.TransformFinalBlock(FileSource.HashSalt, 0, FileSource.HashSalt.Length);
        return HashHelper2.ToHex(md5.ComputeHash(fileStream));
      }
      finally
      {
        fileStream?.Dispose();
      }
    }
  }
}
