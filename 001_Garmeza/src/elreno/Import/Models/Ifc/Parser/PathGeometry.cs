/*
 * Turns an XML element tree into drawable shapes. ParseElement dispatches on the element's local
 * name: group elements compose a new Transform and recurse into children, while path and text
 * elements each yield one shape built with the current transform and style. A style found in the
 * project settings for an element's id replaces the inherited one and flows down to descendants.
 * Transform holds a six-value affine matrix and an optional clip, either a rectangle kept as
 * Bounds or general Paths. ApplyStyle later stamps catalog-derived style ids onto the produced
 * shapes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

internal sealed partial class PathGeometry
{
  /// <summary>
  /// Returns a flat list: groups concatenate all descendant shapes, path and text elements add at
  /// most one shape, and any other element name gives an empty list.
  /// </summary>
  internal static List<Shape> ParseElement(XElement element, Transform transform, PackagePathLoader.ProjectSettings settings, PackagePathLoader.CatalogIndex catalog, PackagePathLoader.ReferenceTable references, Dictionary<string, PackagePathLoader.EmbeddedImage> embeddedFiles, FontLoader fonts, string baseDirectory, PackagePathLoader.ProjectSettings.StyleEntry style)
  {
    // A missing id attribute becomes the empty string, which is still used for the style and
    // catalog lookups below.
    string id = element.Attribute(ResourceStrings.LookupString(-337339151)) != null ? element.Attribute(ResourceStrings.LookupString(-337339151)).Value : string.Empty;
    object entry;
    // Style values are stored as object; only StyleEntry values replace the incoming style here.
    // The entry is shared through settings, so its Position is recomputed each time this id is
    // met. Example: PositionText "10,20" with an identity transform and Height 100 gives Position
    // (10, 80).
    if (settings.Styles.TryGetValue(id, out entry) && entry is PackagePathLoader.ProjectSettings.StyleEntry)
    {
      style = (PackagePathLoader.ProjectSettings.StyleEntry)entry;
      if (style.PositionText != null)
      {
        string[] parts = style.PositionText.Split(new char[] { ',' });
        Vector2D anchor = new Vector2D(double.Parse(parts[0], CultureInfo.InvariantCulture), double.Parse(parts[1], CultureInfo.InvariantCulture));
        style.Position = transform.Apply(anchor);
        style.Position.Y = settings.Height - style.Position.Y;
      }
    }

    List<Shape> shapes = new List<Shape>();
    string elementName = element.Name.LocalName;
    if (elementName == ResourceStrings.LookupString(-337306535))
    {
      // Overwritten by every group element parsed, so the flag reflects the most recently visited
      // group.
      settings.IsFlagged = id.Length > 0 && id.EndsWith(ResourceStrings.LookupString(-337306442));
      XAttribute clipAttribute = element.Attribute(ResourceStrings.LookupString(-337306449));
      string clip = clipAttribute != null ? clipAttribute.Value : null;
      XAttribute matrixAttribute = element.Attribute(ResourceStrings.LookupString(-337306462));
      string matrix = matrixAttribute != null ? matrixAttribute.Value : null;
      // Without a clip or a matrix, children share the parent's Transform object unchanged.
      if (clip != null || matrix != null)
      {
        transform = new Transform(matrix, clip, transform);
      }

      foreach (XElement child in element.Elements())
      {
        shapes.AddRange(ParseElement(child, transform, settings, catalog, references, embeddedFiles, fonts, baseDirectory, style));
      }
    }
    else if (elementName == ResourceStrings.LookupString(-337306546))
    {
      int? strokeColor = default(int?);
      int? fillColor = default(int?);
      double? strokeWidth = default(double?);
      bool? evenOdd = default(bool?);
      XAttribute fillAttribute = element.Attribute(ResourceStrings.LookupString(-337306488));
      XElement definitions = null;
      if (element.HasElements)
      {
        foreach (XElement child in element.Elements())
        {
          if (child.Name.LocalName == ResourceStrings.LookupString(-337306493))
          {
            definitions = child;
          }
        }
      }

      XAttribute strokeAttribute = element.Attribute(ResourceStrings.LookupString(-337306381));
      XAttribute dataAttribute = element.Attribute(ResourceStrings.LookupString(-337306400));
      XAttribute widthAttribute = element.Attribute(ResourceStrings.LookupString(-337306405));
      XAttribute ruleAttribute = element.Attribute(ResourceStrings.LookupString(-337306431));
      PackagePathLoader.ReferenceTable.ReferenceEntry reference = null;
      // A fill value without the first prefix is read as hex after its first character; a value
      // with the second prefix is a key into the reference table.
      if (fillAttribute != null)
      {
        if (!fillAttribute.Value.StartsWith(ResourceStrings.LookupString(-337312236)))
        {
          fillColor = int.Parse(fillAttribute.Value.Substring(1), NumberStyles.AllowHexSpecifier);
        }
        else if (fillAttribute.Value.StartsWith(ResourceStrings.LookupString(-337305814)))
        {
          string referenceKey = fillAttribute.Value.Replace(ResourceStrings.LookupString(-337305814), string.Empty).Replace(ResourceStrings.LookupString(-337312244), string.Empty);
          if (!references.Entries.TryGetValue(referenceKey, out reference))
          {
            reference = null;
          }
          else
          {
            // Once a reference is found, the fill color becomes the fixed value 16777215, whatever
            // the attribute text was.
            fillColor = 16777215;
            // The entry belongs to the shared reference table, so loaded bytes are cached on it
            // and later elements using the same key skip the file read.
            if (reference.Data == null && File.Exists(reference.FullPath))
            {
              reference.Data = File.ReadAllBytes(reference.FullPath);
            }

            // Data shorter than 10 bytes is dropped, so ContourBuilder receives null instead of a
            // tiny array.
            if (reference.Data != null && reference.Data.Length < 10)
            {
              reference.Data = null;
            }
          }
        }
      }
      else if (definitions != null)
      {
        // Only the first qualifying definition is used. A fresh entry is created each time, so
        // nothing is cached here. Example: "/img/a.png" becomes "\img\a.png", is trimmed to
        // "img\a.png", and is then combined with baseDirectory.
        foreach (XElement definition in definitions.Elements())
        {
          if (definition.Name.LocalName == ResourceStrings.LookupString(-337310127) && definition.Attribute(ResourceStrings.LookupString(-337310142)) != null)
          {
            fillColor = 16777215;
            reference = new PackagePathLoader.ReferenceTable.ReferenceEntry();
            string relativePath = definition.Attribute(ResourceStrings.LookupString(-337310142)).Value.Replace('/', '\\').Trim(new char[] { '/', '\\' });
            reference.FullPath = Path.Combine(baseDirectory, relativePath);
            if (reference.Data == null && File.Exists(reference.FullPath))
            {
              reference.Data = File.ReadAllBytes(reference.FullPath);
            }

            if (reference.Data != null && reference.Data.Length < 10)
            {
              reference.Data = null;
            }

            break;
          }
        }
      }

      if (strokeAttribute != null)
      {
        strokeColor = int.Parse(strokeAttribute.Value.Substring(1), NumberStyles.AllowHexSpecifier);
      }

      // Width is ignored unless a stroke color exists. It is scaled by the average scale: width 2
      // under matrix [2,0,0,3,…] gives (2+3)/2 = 2.5, so the result is 5.
      if (widthAttribute != null && strokeColor.HasValue)
      {
        strokeWidth = double.Parse(widthAttribute.Value, CultureInfo.InvariantCulture) * transform.GetAverageScale();
      }

      if (ruleAttribute != null)
      {
        string rule = ruleAttribute.Value;
        // True for either of two rule names, false for any other value present, and null when the
        // attribute is absent.
        evenOdd = rule == ResourceStrings.LookupString(-337305839) || rule == ResourceStrings.LookupString(-337305851);
      }

      if (!dataAttribute.Value.StartsWith(ResourceStrings.LookupString(-337312236)))
      {
        shapes.Add(new ContourBuilder(strokeColor, fillColor, strokeWidth, evenOdd, reference != null ? reference.Data : null, dataAttribute.Value, transform));
        // shapes holds only the shape just added in this branch, so index 0 is that shape.
        ApplyStyle(shapes[0], id, settings, catalog);
      }
    }
    else if (elementName == ResourceStrings.LookupString(-337306559))
    {
      // The text, font, size and both coordinate attributes must be present, because their Value
      // is read directly.
      string text = element.Attribute(ResourceStrings.LookupString(-337305740)).Value;
      int color = 0;
      XAttribute colorAttribute = element.Attribute(ResourceStrings.LookupString(-337306488));
      // Color stays 0 unless the value starts with the expected prefix.
      if (colorAttribute != null && colorAttribute.Value.StartsWith(ResourceStrings.LookupString(-337305760)))
      {
        color = int.Parse(colorAttribute.Value.Substring(1), NumberStyles.AllowHexSpecifier);
      }

      string fontCategory = null;
      string fontFile = Path.GetFileName(element.Attribute(ResourceStrings.LookupString(-337305768)).Value);
      fontFile = ResolveVariantFileName(fontFile, style, embeddedFiles);
      byte[] fontData = null;
      PackagePathLoader.EmbeddedImage embedded;
      // If the resolved name is not embedded, fontData stays null and the file name itself serves
      // as the category.
      if (!string.IsNullOrEmpty(fontFile))
      {
        embeddedFiles.TryGetValue(fontFile, out embedded);
        fontData = embedded != null ? embedded.Content : null;
        fontCategory = embedded == null ? fontFile : embeddedFiles[fontFile].Category;
      }

      // The base factor is multiplied by the size attribute and then by the Y scale. Example: size
      // 10 under identity gives 8.69; with a Y scale of 2 it gives 17.38.
      float size = 0.869f;
      size *= float.Parse(element.Attribute(ResourceStrings.LookupString(-337305778)).Value, CultureInfo.InvariantCulture);
      Vector2D position = new Vector2D(float.Parse(element.Attribute(ResourceStrings.LookupString(-337305680)).Value, CultureInfo.InvariantCulture), float.Parse(element.Attribute(ResourceStrings.LookupString(-337305690)).Value, CultureInfo.InvariantCulture));
      // Only the element's matrix is composed here, not a clip, so textTransform inherits the
      // parent's Bounds and Paths.
      Transform textTransform = element.Attribute(ResourceStrings.LookupString(-337306462)) != null ? new Transform(element.Attribute(ResourceStrings.LookupString(-337306462)).Value, null, transform) : transform;
      position = textTransform.Apply(position);
      float rotation = (float)textTransform.GetRotation();
      size *= (float)textTransform.GetYScale();
      // Example: matrix [2,0,0,1,…] has X scale 2 and Y scale 1, so aspect is 2.
      float aspect = (float)textTransform.GetXScale() / (float)textTransform.GetYScale();
      PathText.AlignmentMode alignment = PathText.AlignmentMode.Left;
      bool bold = false;
      bool italic = false;
      bool underlined = false;
      if (style != null)
      {
        string anchorName = style.Alignment;
        // Matching this first name leaves the default Left; of the other two names, one gives
        // Right and the other gives Center.
        if (anchorName != ResourceStrings.LookupString(-337305708))
        {
          if (anchorName == ResourceStrings.LookupString(-337305713))
          {
            alignment = PathText.AlignmentMode.Right;
          }
          else if (anchorName == ResourceStrings.LookupString(-337305725))
          {
            alignment = PathText.AlignmentMode.Center;
          }
        }

        bold = style.IsBold;
        italic = style.IsItalic;
        underlined = style.IsUnderlined;
        if (style.PositionText != null)
        {
          // A style anchor replaces the transformed position. It was already flipped against
          // settings.Height when the style was looked up, and it still passes through the negation
          // below.
          position = style.Position;
        }
      }

      int fontStyle = 0;
      XAttribute styleAttribute = element.Attribute(ResourceStrings.LookupString(-337305616));
      // Each match sets its bit in fontStyle (1 or 2) and forces the flag on; flags that came from
      // the style are never cleared.
      if (styleAttribute != null && styleAttribute.Value == ResourceStrings.LookupString(-337305633))
      {
        fontStyle |= 1;
        bold = true;
      }

      if (styleAttribute != null && styleAttribute.Value == ResourceStrings.LookupString(-337305660))
      {
        fontStyle |= 2;
        italic = true;
      }

      // Y is negated after every positioning step, both for transformed positions and for style
      // anchors.
      position.Y *= -1.0;
      shapes.Add(new StyledShapeBuilder(position, rotation, size, aspect, alignment, color, fontCategory, bold, italic, underlined, text, transform, baseDirectory, fontData, fontStyle));
      ApplyStyle(shapes[0], id, settings, catalog);
    }

    return shapes;
  }

  /// <summary>
  /// The bold suffix is tried first and the italic suffix is then appended to the possibly bold
  /// name. Each swap happens only if that exact name is embedded, so bold plus italic can yield a
  /// name carrying both suffixes, in that order. The extension is taken once from the incoming
  /// name.
  /// </summary>
  private static string ResolveVariantFileName(string fileName, PackagePathLoader.ProjectSettings.StyleEntry style, Dictionary<string, PackagePathLoader.EmbeddedImage> embeddedFiles)
  {
    string extension = Path.GetExtension(fileName);
    if (style != null && style.IsBold)
    {
      string boldName = fileName.Substring(0, fileName.Length - extension.Length) + ResourceStrings.LookupString(-337311362) + extension;
      if (embeddedFiles.ContainsKey(boldName))
      {
        fileName = boldName;
      }
    }

    if (style != null && style.IsItalic)
    {
      string italicName = fileName.Substring(0, fileName.Length - extension.Length) + ResourceStrings.LookupString(-337311480) + extension;
      if (embeddedFiles.ContainsKey(italicName))
      {
        fileName = italicName;
      }
    }

    return fileName;
  }

  /// <summary>
  /// Shape values are reset first so a shape never keeps stale values. Catalog data is applied only
  /// when the settings entry for this id is a LayerReference whose SectionKey exists in the
  /// catalog. The two keys are read independently, so either one can be set alone.
  /// </summary>
  internal static void ApplyStyle(Shape shape, string id, PackagePathLoader.ProjectSettings settings, PackagePathLoader.CatalogIndex catalog)
  {
    shape.StyleId = -1;
    shape.StyleName = string.Empty;
    if (catalog != null && settings.Styles.ContainsKey(id))
    {
      PackagePathLoader.ProjectSettings.LayerReference layer = settings.Styles[id] as PackagePathLoader.ProjectSettings.LayerReference;
      if (layer != null && catalog.Sections.ContainsKey(layer.SectionKey))
      {
        Dictionary<string, string> section = catalog.Sections[layer.SectionKey];
        if (section.ContainsKey(ResourceStrings.LookupString(-337306061)))
        {
          shape.StyleId = int.Parse(section[ResourceStrings.LookupString(-337306061)]);
        }

        if (section.ContainsKey(ResourceStrings.LookupString(-337324206)))
        {
          shape.StyleName = section[ResourceStrings.LookupString(-337324206)];
        }
      }
    }
  }

  public abstract class Shape
  {
    public int StyleId;
    public string StyleName;
    public int Depth;
    public abstract void AppendItems(List<FormElement> elements, int depth, int group);
    /// <summary>
    /// Depth is the shape's own layer. The AddElements(int, int) overload ignores it in favor of
    /// the depth passed in.
    /// </summary>
    public Shape(int depth) { Depth = depth; }
    public List<FormElement> AddElements(int depth, int group)
    {
      List<FormElement> elements = new List<FormElement>();
      AppendItems(elements, depth, group);
      return elements;
    }
    public List<FormElement> AddElements(int group, bool raised)
    {
      List<FormElement> elements = new List<FormElement>();
      AddElements(elements, group, raised);
      return elements;
    }
    /// <summary>
    /// Raised adds 65793 (1 + 256 + 65536) to Depth, so Depth 0 becomes 65793. Under unchecked
    /// arithmetic, a sum that overflows to a negative value is clamped to 0.
    /// </summary>
    public void AddElements(List<FormElement> elements, int group, bool raised)
    {
      int depth = Depth;
      if (raised)
      {
        depth = Math.Max(0, depth + 1 + 256 + 65536);
      }

      AppendItems(elements, depth, group);
    }
  }

  /// <summary>
  /// Matrix holds [a,b,c,d,e,f] with x' = a·x + c·y + e and y' = b·x + d·y + f, as Apply shows.
  /// </summary>
  public sealed class Transform
  {
    public double[] Matrix;
    /// <summary>
    /// Rectangular clip in transformed coordinates; null means no rectangle clip applies.
    /// </summary>
    public BoundingBox2 Bounds;
    /// <summary>
    /// Non-rectangular clip contours; null means none.
    /// </summary>
    public List<List<Vector2D>> Paths;
    public Transform() { Matrix = new double[6] { 1.0, 0.0, 0.0, 1.0, 0.0, 0.0 }; }
    public Transform(string matrixText, string clipPath = null, Transform parent = null)
    {
      double[] values;
      // The comma-separated values are parsed once to check for NaN and, if none appear, parsed
      // again for use. A null text or any NaN value gives the identity matrix.
      if (matrixText != null && !matrixText.Split(new char[] { ',' }).Select(NumberParsers.CachedParser ?? (NumberParsers.CachedParser = NumberParsers.Instance.ParseValue)).ToArray().Contains(double.NaN))
      {
        values = matrixText.Split(new char[] { ',' }).Select(NumberParsers.FallbackParser ?? (NumberParsers.FallbackParser = NumberParsers.Instance.ParseValueOrDefault)).ToArray();
      }
      else
      {
        values = new double[6] { 1.0, 0.0, 0.0, 1.0, 0.0, 0.0 };
      }

      double[] local = values;
      if (parent == null)
        Matrix = local;
      else
      {
        double[] outer = parent.Matrix;
        Matrix = new double[6];
        // Computes parent × local, so the local matrix acts first. Example: local scale 2 inside a
        // parent translated by e = 10 gives [2,0,0,2,10,0], which maps (1,1) to (12,2).
        Matrix[0] = outer[0] * local[0] + outer[2] * local[1];
        Matrix[1] = outer[1] * local[0] + outer[3] * local[1];
        Matrix[2] = outer[0] * local[2] + outer[2] * local[3];
        Matrix[3] = outer[1] * local[2] + outer[3] * local[3];
        Matrix[4] = outer[0] * local[4] + outer[2] * local[5] + outer[4];
        Matrix[5] = outer[1] * local[4] + outer[3] * local[5] + outer[5];
      }

      if (clipPath == null)
      {
        // Without a clip, the parent's Bounds and Paths objects are shared, not copied.
        Bounds = parent != null ? parent.Bounds : null;
        Paths = parent != null ? parent.Paths : null;
      }
      else
      {
        Bounds = null;
        // The clip contour is built with the parent transform, not the newly composed matrix.
        ContourBuilder clip = new ContourBuilder(default(int?), default(int?), default(double?), default(bool?), default(byte[]), clipPath, parent);
        if (clip.Paths.Count > 0 && clip.Paths[0].Count > 0)
        {
          // A first subpath of exactly four points is treated as a rectangle: its box is
          // intersected with the parent's Bounds, and the early return leaves Paths null. Any
          // other shape sets Paths with Bounds null. An empty clip leaves both null.
          if (clip.Paths[0].Count == 4)
          {
            BoundingBox2 box = clip.CollectAllPoints();
            if (parent != null && parent.Bounds != null)
            {
              box.Min.X = Math.Max(box.Min.X, parent.Bounds.Min.X);
              box.Min.Y = Math.Max(box.Min.Y, parent.Bounds.Min.Y);
              box.Max.X = Math.Min(box.Max.X, parent.Bounds.Max.X);
              box.Max.Y = Math.Min(box.Max.Y, parent.Bounds.Max.Y);
            }

            Bounds = box;
            return;
          }

          Paths = clip.Paths;
        }
      }
    }

    /// <summary>
    /// Tries an invariant parse first, then upper-cases the text and compares it to three NaN names
    /// and two names for each infinity. Anything else falls to double.Parse under the current
    /// culture, which may accept text the invariant parse rejected and otherwise throws
    /// FormatException.
    /// </summary>
    private static double ParseNumber(string text)
    {
      double result;
      if (!double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out result))
      {
        string upper = text.ToUpper();
        if (upper == ResourceStrings.LookupString(-337306175) || upper == ResourceStrings.LookupString(-337306587) || upper == ResourceStrings.LookupString(-337306603))
        {
          result = double.NaN;
        }
        else if (upper == ResourceStrings.LookupString(-337306569) || upper == ResourceStrings.LookupString(-337306619))
        {
          result = double.NegativeInfinity;
        }
        else if (upper == ResourceStrings.LookupString(-337306507) || upper == ResourceStrings.LookupString(-337306518))
        {
          result = double.PositiveInfinity;
        }
        else
        {
          result = double.Parse(text);
        }
      }

      return result;
    }

    public Vector2D Apply(Vector2D point)
    {
      return new Vector2D(point.X * Matrix[0] + point.Y * Matrix[2] + Matrix[4], point.X * Matrix[1] + point.Y * Matrix[3] + Matrix[5]);
    }

    /// <summary>
    /// Averages two angle estimates, one from each column, and negates the result. Example:
    /// [0,1,-1,0] gives atan2(1,0) = π/2 twice, so the method returns −π/2.
    /// </summary>
    public double GetRotation() { return -(Math.Atan2(Matrix[1], Matrix[3]) + Math.Atan2(-Matrix[2], Matrix[0])) * 0.5; }
    public double GetAverageScale() { return (Math.Sqrt(Matrix[0] * Matrix[0] + Matrix[2] * Matrix[2]) + Math.Sqrt(Matrix[1] * Matrix[1] + Matrix[3] * Matrix[3])) * 0.5; }
    public double GetMinScale() { return Math.Min(Math.Sqrt(Matrix[0] * Matrix[0] + Matrix[2] * Matrix[2]), Math.Sqrt(Matrix[1] * Matrix[1] + Matrix[3] * Matrix[3])); }
    /// <summary>
    /// The X scale uses entries 0 and 2 and the Y scale uses entries 1 and 3, matching how
    /// GetAverageScale and GetMinScale pair them.
    /// </summary>
    public double GetXScale() { return Math.Sqrt(Matrix[0] * Matrix[0] + Matrix[2] * Matrix[2]); }
    public double GetYScale() { return Math.Sqrt(Matrix[1] * Matrix[1] + Matrix[3] * Matrix[3]); }

    /// <summary>
    /// Both delegates are created lazily on first use and then reused, and both route to
    /// ParseNumber.
    /// </summary>
    [Serializable]
    internal sealed class NumberParsers
    {
      public static Func<string, double> CachedParser;
      public static Func<string, double> FallbackParser;
      public static readonly NumberParsers Instance = new NumberParsers();

      internal double ParseValue(string text)
      {
        return ParseNumber(text);
      }

      internal double ParseValueOrDefault(string text)
      {
        return ParseNumber(text);
      }
    }
  }
}
