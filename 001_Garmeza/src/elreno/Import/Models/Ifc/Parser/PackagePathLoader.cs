using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;

/// <summary>
/// Reads a DWFx drawing (an XPS package: a zip of FixedDocumentSequence -> FixedDocument -> FixedPage parts)
/// into a DrawingDocument. The package is unpacked into a temporary folder, its fonts and image brushes are
/// collected, and the elements of each page are turned into shapes by PathGeometry.ParseElement and then into
/// the drawing's entities, one layer for each page.
/// </summary>
internal static class PackagePathLoader
{
  /// <summary>What the parser knows of the page being read: styles by element id, the page height, and a flag set by the parser.</summary>
  internal sealed class ProjectSettings
  {
    public Dictionary<string, object> Styles = new Dictionary<string, object>();
    public double Height;
    public bool IsFlagged;

    /// <summary>Text style of an element: alignment, weight, slant, underline and an optional fixed position ("x,y").</summary>
    internal sealed class StyleEntry
    {
      public string PositionText;
      public Vector2D Position;
      public string Alignment;
      public bool IsBold;
      public bool IsItalic;
      public bool IsUnderlined;
    }

    /// <summary>Points an element at a section of the catalog (see CatalogIndex).</summary>
    internal sealed class LayerReference
    {
      public string SectionKey;
    }
  }

  /// <summary>Named sections of key/value pairs (the style id and name of the elements that refer to them).</summary>
  internal sealed class CatalogIndex
  {
    public Dictionary<string, Dictionary<string, string>> Sections = new Dictionary<string, Dictionary<string, string>>();
  }

  /// <summary>Resources that a fill names as "{StaticResource key}": an image brush and its picture.</summary>
  internal sealed class ReferenceTable
  {
    public Dictionary<string, ReferenceEntry> Entries = new Dictionary<string, ReferenceEntry>();

    internal sealed class ReferenceEntry
    {
      public string FullPath;
      public byte[] Data;
    }
  }

  /// <summary>A font embedded in the package: its bytes (de-obfuscated) and the name it is known by.</summary>
  internal sealed class EmbeddedImage
  {
    public byte[] Content;
    public string Category;
  }

  public static void LoadPackage(string path, ref DrawingLoader.DrawingDocument document, Dictionary<string, string[]> attributes, FontLoader fontLoader, Func<string, List<FormElement>, bool> filter)
  {
    if (document == null)
    {
      document = new DrawingLoader.DrawingDocument();
    }

    string folder = Path.Combine(Path.GetTempPath(), "dwfx_" + Guid.NewGuid().ToString("N"));
    Directory.CreateDirectory(folder);
    try
    {
      ZipFile.ExtractToDirectory(path, folder);

      if (attributes != null)
      {
        ReadCoreProperties(folder, attributes);
      }

      Dictionary<string, EmbeddedImage> fonts = ReadFonts(folder);
      ReferenceTable references = ReadReferences(folder);
      CatalogIndex catalog = new CatalogIndex();

      List<FormElement> entities = new List<FormElement>();
      List<DrawingLoader.Layer> layers = new List<DrawingLoader.Layer>();
      foreach (string page in FindPages(folder))
      {
        XElement root = XElement.Load(page);
        ProjectSettings settings = new ProjectSettings();
        settings.Height = ParseDouble(root.Attribute("Height")?.Value);

        int layerIndex = layers.Count;
        List<FormElement> pageEntities = new List<FormElement>();
        foreach (XElement child in root.Elements())
        {
          if (child.Name.LocalName.EndsWith(".Resources", StringComparison.Ordinal))
          {
            continue;
          }
          foreach (PathGeometry.Shape shape in PathGeometry.ParseElement(child, new PathGeometry.Transform(), settings, catalog, references, fonts, fontLoader, folder, null))
          {
            shape.AddElements(pageEntities, layerIndex, false);
          }
        }

        string pageName = Path.GetFileNameWithoutExtension(page);
        if (filter != null && !filter(pageName, pageEntities))
        {
          continue;
        }
        layers.Add(new DrawingLoader.Layer { Index = layerIndex, IsOn = true, Name = pageName });
        entities.AddRange(pageEntities);
      }

      document.Entities = entities;
      document.Layers = layers;
    }
    finally
    {
      try
      {
        Directory.Delete(folder, true);
      }
      catch (IOException)
      {
        // a file of the package is still open; the temporary folder is left behind
      }
      catch (UnauthorizedAccessException)
      {
      }
    }
  }

  /// <summary>The pages in reading order: sequence -> documents -> page contents; all .fpage parts when there is no sequence.</summary>
  private static List<string> FindPages(string folder)
  {
    List<string> pages = new List<string>();
    foreach (string sequence in Directory.GetFiles(folder, "*.fdseq", SearchOption.AllDirectories))
    {
      foreach (string documentPath in ReadSources(sequence, "DocumentReference"))
      {
        if (File.Exists(documentPath))
        {
          pages.AddRange(ReadSources(documentPath, "PageContent").Where(File.Exists));
        }
      }
    }
    if (pages.Count == 0)
    {
      pages.AddRange(Directory.GetFiles(folder, "*.fpage", SearchOption.AllDirectories).OrderBy(p => p, StringComparer.OrdinalIgnoreCase));
    }
    return pages.Distinct(StringComparer.OrdinalIgnoreCase).ToList();
  }

  private static IEnumerable<string> ReadSources(string partPath, string elementName)
  {
    string partFolder = Path.GetDirectoryName(partPath);
    string packageRoot = FindPackageRoot(partFolder);
    foreach (XElement element in XElement.Load(partPath).Descendants().Where(e => e.Name.LocalName == elementName))
    {
      string source = element.Attribute("Source")?.Value;
      if (!string.IsNullOrEmpty(source))
      {
        yield return ResolvePart(source, partFolder, packageRoot);
      }
    }
  }

  private static string FindPackageRoot(string folder)
  {
    string current = folder;
    while (current != null && !File.Exists(Path.Combine(current, "[Content_Types].xml")))
    {
      current = Path.GetDirectoryName(current);
    }
    return current ?? folder;
  }

  private static string ResolvePart(string uri, string partFolder, string packageRoot)
  {
    string relative = Uri.UnescapeDataString(uri).Replace('/', Path.DirectorySeparatorChar);
    return uri.StartsWith("/", StringComparison.Ordinal)
      ? Path.Combine(packageRoot, relative.TrimStart(Path.DirectorySeparatorChar))
      : Path.GetFullPath(Path.Combine(partFolder, relative));
  }

  /// <summary>Fonts by file name. An .odttf font is obfuscated (XPS 9.1.7.3): its first 32 bytes are XORed with the GUID of its name.</summary>
  private static Dictionary<string, EmbeddedImage> ReadFonts(string folder)
  {
    Dictionary<string, EmbeddedImage> fonts = new Dictionary<string, EmbeddedImage>(StringComparer.OrdinalIgnoreCase);
    foreach (string file in Directory.GetFiles(folder, "*.*", SearchOption.AllDirectories))
    {
      string extension = Path.GetExtension(file).ToLowerInvariant();
      if (extension != ".odttf" && extension != ".ttf" && extension != ".otf")
      {
        continue;
      }
      byte[] data = File.ReadAllBytes(file);
      string name = Path.GetFileNameWithoutExtension(file);
      if (extension == ".odttf")
      {
        Guid guid;
        if (Guid.TryParse(name, out guid) && data.Length >= 32)
        {
          byte[] key = GuidKey(guid);
          for (int i = 0; i < 32; i++)
          {
            data[i] ^= key[i % 16];
          }
        }
      }
      fonts[Path.GetFileName(file)] = new EmbeddedImage { Content = data, Category = name };
    }
    return fonts;
  }

  /// <summary>The GUID's bytes in the order of its string form, last byte first (the key of the font obfuscation).</summary>
  private static byte[] GuidKey(Guid guid)
  {
    string hex = guid.ToString("N");
    byte[] key = new byte[16];
    for (int i = 0; i < 16; i++)
    {
      key[15 - i] = byte.Parse(hex.Substring(i * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
    }
    return key;
  }

  /// <summary>Image brushes with a key (x:Key) in the resource dictionaries and pages of the package.</summary>
  private static ReferenceTable ReadReferences(string folder)
  {
    ReferenceTable table = new ReferenceTable();
    IEnumerable<string> parts = Directory.GetFiles(folder, "*.dict", SearchOption.AllDirectories)
      .Concat(Directory.GetFiles(folder, "*.fpage", SearchOption.AllDirectories));
    foreach (string part in parts)
    {
      string partFolder = Path.GetDirectoryName(part);
      string packageRoot = FindPackageRoot(partFolder);
      XElement root;
      try
      {
        root = XElement.Load(part);
      }
      catch (System.Xml.XmlException)
      {
        continue;
      }
      foreach (XElement brush in root.Descendants().Where(e => e.Name.LocalName == "ImageBrush"))
      {
        XAttribute key = brush.Attributes().FirstOrDefault(a => a.Name.LocalName == "Key");
        string source = brush.Attribute("ImageSource")?.Value;
        if (key == null || string.IsNullOrEmpty(source) || table.Entries.ContainsKey(key.Value))
        {
          continue;
        }
        table.Entries[key.Value] = new ReferenceTable.ReferenceEntry { FullPath = ResolvePart(source, partFolder, packageRoot) };
      }
    }
    return table;
  }

  /// <summary>The document properties of the package (title, creator, ...) as attributes of the drawing.</summary>
  private static void ReadCoreProperties(string folder, Dictionary<string, string[]> attributes)
  {
    foreach (string file in Directory.GetFiles(folder, "*.psmdcp", SearchOption.AllDirectories)
      .Concat(Directory.GetFiles(folder, "core.xml", SearchOption.AllDirectories)))
    {
      try
      {
        foreach (XElement property in XElement.Load(file).Elements())
        {
          if (!string.IsNullOrWhiteSpace(property.Value))
          {
            attributes[property.Name.LocalName] = new[] { property.Value.Trim() };
          }
        }
      }
      catch (System.Xml.XmlException)
      {
      }
    }
  }

  private static double ParseDouble(string text)
  {
    double value;
    return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0d;
  }
}
