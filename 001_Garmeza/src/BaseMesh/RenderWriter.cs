/*
 * Turns drawing elements (arcs, segments, contours, texts, links) into text command lines in a
 * CodeWriter, writes the font and image files those lines refer to into a per-project working
 * folder, and finally passes the command file to an external process. The constructor prepares the
 * working folder, whose path is stored back into the project's Title. Fonts are registered before
 * a page's texts are written, and image data when a contour needs it. Those resource entries are
 * inserted at the running lineIndex, while drawing lines are appended inside a section opened by
 * BeginPage or BeginLayer and closed by EndPage. ExportReport then closes the output, writes the
 * command and parameter files, runs the exporter and deletes the working folder, even when the
 * export fails.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

/// <summary>
/// Holds the output state of one export; an instance is used once, since ExportReport deletes the
/// working folder its paths point into.
/// </summary>
internal sealed class RenderWriter
{
    private readonly ProjectData project;
    /// <summary>
    /// Set only in the finally block of ExportReport, so it is true after an export attempt whether
    /// or not it succeeded.
    /// </summary>
    private bool finished;
    private readonly ViewerSettings settings;
    /// <summary>
    /// The three static fields are shared by every instance and are set through the internal
    /// setters below.
    /// </summary>
    private static string toolPath;
    private static string appDataPath;
    private static Action<MethodBase, string> errorLogger;
    /// <summary>
    /// Next index handed out for image data; it also prefixes the image file's name, so names stay
    /// distinct within the working folder.
    /// </summary>
    private int embeddedCount;
    /// <summary>
    /// True between BeginPage or BeginLayer and EndPage; WriteMatrix requires it, BeginPage
    /// requires it false, and EndPage requires it true.
    /// </summary>
    private bool sectionOpen;
    /// <summary>
    /// Insert position for font and image entries; it starts at 0 and grows by one after each
    /// entry, so those entries form one block in registration order.
    /// </summary>
    private int lineIndex;
    private readonly CodeWriter writer;
    /// <summary>
    /// Switched on by WriteText after a FreeType ExecutionTooLong error; from then on every text
    /// uses the fallback font key and index.
    /// </summary>
    private bool useFallbackFont;
    /// <summary>
    /// Keyed by the Base64 text of the incoming bytes, so identical image data is converted and
    /// written only once and reuses its index.
    /// </summary>
    private Dictionary<string, int> embeddedIndices = new Dictionary<string, int>();
    /// <summary>
    /// Holds only the fonts whose face was loaded; WriteText measures text only for keys found
    /// here.
    /// </summary>
    private Dictionary<string, IBinaryReader> fontReaders = new Dictionary<string, IBinaryReader>();
    /// <summary>
    /// Font key to font index; WriteText looks keys up directly, so a text's font must be
    /// registered before the text is written.
    /// </summary>
    private Dictionary<string, int> fontIndices = new Dictionary<string, int>();
    /// <summary>
    /// Font indices whose characters are remapped with ToPrivateUse, both in the font entry and in
    /// every text written with that font.
    /// </summary>
    private HashSet<int> privateUseFonts = new HashSet<int>();
    private readonly FontFaceLoader fontLoader = new FontFaceLoader();
    /// <summary>
    /// Per-section width and height plus the settings' labels, written as one line by FinishOutput;
    /// Dictionary.Add throws on a repeated key.
    /// </summary>
    private Dictionary<string, string> parameters = new Dictionary<string, string>();
    private readonly double textHeightFactor = 0.99088299933;
    private int sectionNumber = 1;

    /// <summary>
    /// Builds the working folder path and stores it back into the project, so the caller's
    /// ProjectData.Title is changed by construction.
    /// </summary>
    internal RenderWriter(ViewerSettings plotSettings, ProjectData projectData)
    {
        project = projectData;
        // Without a Description, a random name keeps separate runs from sharing a folder.
        string folderName = GetProject().Description;
        if (folderName == null)
            folderName = Path.GetRandomFileName();
        // Under the temp folder when no Title was given, otherwise under the given Title; every
        // file this class writes is placed under the resulting path.
        if (GetProject().Title == null)
            GetProject().Title = Path.Combine(Path.GetTempPath(), ResourceStrings.LookupString(-337285582), folderName);
        else
            GetProject().Title = Path.Combine(GetProject().Title, ResourceStrings.LookupString(-337285582), folderName);
        // An existing folder is wiped only for an active project; otherwise its files stay and new
        // files are written beside them.
        if (Directory.Exists(GetProject().Title) && GetProject().IsActive)
            Directory.Delete(GetProject().Title, true);
        Directory.CreateDirectory(GetProject().Title);
        settings = plotSettings;
        // The default is computed only while no path has been set, so a path set earlier, or by an
        // earlier instance, is kept; CreateDirectory does nothing when the folder exists.
        if (GetAppDataPath() == null)
            SetAppDataPath(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ResourceStrings.LookupString(-337285604)));
        Directory.CreateDirectory(GetAppDataPath());
        writer = new CodeWriter();
    }

    private ProjectData GetProject() => project;
    private ViewerSettings GetSettings() => settings;
    private static string GetToolPath() => toolPath;
    internal static void SetToolPath(string path) => toolPath = path;
    private static string GetAppDataPath() => appDataPath;
    internal static void SetAppDataPath(string path) => appDataPath = path;
    private static Action<MethodBase, string> GetErrorLogger() => errorLogger;
    internal static void SetErrorLogger(Action<MethodBase, string> logger) => errorLogger = logger;

    public void Flush()
    {
        writer.FilterLines();
    }

    /// <summary>
    /// Only a zero alpha byte is promoted to fully opaque, e.g. 0x00FF0000 becomes 0xFFFF0000; any
    /// non-zero alpha, including values whose shift is negative, is returned unchanged.
    /// </summary>
    private static int EnsureOpaque(int color)
    {
        if ((color >> 24) == 0)
        {
            return color | -16777216;
        }
        return color;
    }

    /// <summary>
    /// ORs 0xF000 into each character, e.g. 'A' (0x41) becomes 0xF041, placing text in the U+F000
    /// to U+FFFF range.
    /// </summary>
    private static string ToPrivateUse(string text)
    {
        return new string(text.Select((char c) => (char)(c | 0xF000)).ToArray());
    }

    /// <summary>
    /// Writes one font entry into the resource block at lineIndex; the caller advances lineIndex
    /// afterwards. The embedded flag is always false here.
    /// </summary>
    private void RegisterFontFile(string name, int index, byte[] data, string text, bool isDefault, bool load, FontFace face)
    {
        bool privateUse = false;
        uint faceIndex = 0u;
        bool embedded = false;
        // Faces reporting a Unicode charmap have their characters remapped and their index
        // recorded, so WriteText remaps the same way for texts drawn with them.
        if (face != null)
        {
            faceIndex = (uint)face.GetFaceIndex();
            if (face.HasUnicodeCharmap())
            {
                text = ToPrivateUse(text);
                privateUseFonts.Add(index);
                privateUse = true;
            }
        }
        string path = Path.Combine(GetProject().Title, index + ResourceStrings.LookupString(-337311414));
        // Distinct keeps first-occurrence order, e.g. "abca" yields the codes of 'a', 'b' and 'c'
        // (97, 98, 99), each formatted as a 16-bit value.
        List<string> chars = new string(text.Distinct().ToArray()).Select((char c) => string.Format(ResourceStrings.LookupString(-337285572), Convert.ToUInt16(c))).ToList();
        // RegisterFonts passes an empty array, so no file is written for fonts found by name,
        // though the path still appears in the entry.
        if (data.Any())
        {
            File.WriteAllBytes(path, data);
        }
        // Stash and Restore bracket the insert so a line being built in the writer is set aside,
        // and InsertLine puts the entry at lineIndex rather than at the end.
        writer
            .Stash()
            .Append4(ResourceStrings.LookupString(-337309703))
            .Append5(index)
            .Append10(embedded)
            .Append3(faceIndex)
            .Append4(path)
            .Append4(name)
            .Append10(isDefault)
            .Append10(load)
            .Append10(privateUse)
            .Append12(chars)
            .InsertLine(lineIndex)
            .Restore();
    }

    /// <summary>
    /// The key joins the label with both flags as text, e.g. label "L", reversed true, mirrored
    /// false gives "LTrueFalse"; once the fallback is active every text maps to one shared key.
    /// </summary>
    private string GetFontKey(string label, bool reversed, bool mirrored)
    {
        if (useFallbackFont)
        {
            return StaticConfig.TertiaryKey;
        }
        return label + reversed.ToString() + mirrored.ToString();
    }

    private string GetFontKey(PathText text)
    {
        return GetFontKey(text.Label, text.Reversed, text.Mirrored);
    }

    /// <summary>
    /// Registers the fonts of the page's texts before the page is written: one entry per font (name, reversed, mirrored)
    /// with the characters drawn in it, loaded by name where the loader has the font, then the fallback font.
    /// </summary>
    public void RegisterFonts(List<FormElement> parts)
    {
        // Texts with a null Text are ignored; a page without texts returns before the fallback
        // font is loaded.
        List<PathText> texts = parts.OfType<PathText>().Where(text => text.Text != null).ToList();
        if (texts.Count == 0)
        {
            return;
        }
        // Indices continue from the number of keys already known, which includes the fallback
        // entry once it has been added.
        int index = fontIndices.Count;
        foreach (IGrouping<string, PathText> font in texts.GroupBy(text => GetFontKey(text)))
        {
            // Keys registered by an earlier call keep their index and get no second entry.
            if (fontIndices.ContainsKey(font.Key))
            {
                continue;
            }
            PathText first = font.First();
            FontFace face = fontLoader.LoadFaceByName(first.Label, first.Reversed, first.Mirrored) as FontFace;
            // Characters of every text in the group go into one entry; only the entry with index 0
            // is marked as default.
            RegisterFontFile(first.Label ?? string.Empty, index, Array.Empty<byte>(), string.Concat(font.Select(text => text.Text)), index == 0, true, face);
            fontIndices[font.Key] = index;
            if (face != null)
            {
                fontReaders[font.Key] = face;
            }
            // Advancing lineIndex makes the next inserted entry land after this one.
            lineIndex++;
            index++;
        }
        // Runs on every call that has texts, even when each font was found by name.
        LoadFallbackFont(texts);
    }

    /// <summary>
    /// Looks in the system fonts folder for a file ending with PrimaryKey, copies it into the
    /// working folder and registers it under TertiaryKey at index BatchSize, covering every
    /// character of the given texts.
    /// </summary>
    private void LoadFallbackFont(List<PathText> forms)
    {
        try
        {
            string fontFile = null;
            // Enabled is restored only after the fallback has been registered; when no file is
            // found or loading throws, it stays false, and WriteText checks it before switching to
            // the fallback.
            StaticConfig.SetEnabled(false);
            string[] files = Directory.GetFiles(Environment.GetFolderPath(Environment.SpecialFolder.Fonts));
            string foundFile;
            if ((foundFile = Array.Find(files, (string file) => file.EndsWith(StaticConfig.PrimaryKey))) != null)
            {
                fontFile = foundFile;
            }
            // With no match fontFile is still null, and File.Exists(null) returns false, so the
            // method returns here.
            if (!File.Exists(fontFile))
            {
                return;
            }
            byte[] fileBytes = File.ReadAllBytes(fontFile);
            byte[] fontData = fileBytes;
            string path = Path.Combine(GetProject().Title, string.Format(ResourceStrings.LookupString(-337285514), StaticConfig.BatchSize));
            File.WriteAllBytes(path, fontData);
            List<string> charCodes = new string(Enumerable.Aggregate(forms.Select((PathText form) => form.Text), string.Empty, (string joined, string part) => joined + part).Distinct().ToArray()).Select((char c) => string.Format(ResourceStrings.LookupString(-337285572), Convert.ToUInt16(c))).ToList();
            FontFace face = (FontFace)(object)fontLoader.LoadFace(fontData, FontLoadFlags.Default);
            fontReaders[StaticConfig.TertiaryKey] = face;
            fontIndices[StaticConfig.TertiaryKey] = StaticConfig.BatchSize;
            // Same field layout as RegisterFontFile, with face index 0 and the default, load and
            // private-use flags all false.
            writer.Stash().Append4(ResourceStrings.LookupString(-337309703)).Append5(StaticConfig.BatchSize).Append10(false).Append5(0).Append4(path).Append4(StaticConfig.SecondaryKey).Append10(false).Append10(false).Append10(false).Append12(charCodes).InsertLine(lineIndex).Restore();
            lineIndex++;
            StaticConfig.SetEnabled(true);
        }
        catch (Exception ex)
        {
            // Failures are only logged, so rendering continues without a fallback entry.
            GetErrorLogger()?.Invoke(MethodBase.GetCurrentMethod(), ResourceStrings.LookupString(-337285532) + ex.Message);
        }
    }

    /// <summary>
    /// Returns the index of an image entry, converting and writing the data only the first time
    /// those bytes are seen.
    /// </summary>
    private int RegisterEmbeddedData(byte[] data)
    {
        string key = Base64Encoder.Encode(data);
        if (embeddedIndices.TryGetValue(key, out var existing))
        {
            return existing;
        }
        using (MemoryStream innerData = new MemoryStream(data))
        {
            byte[] imageBytes = null;
            try
            {
                // Supported data is kept as it is; otherwise ToImageBytes is tried, and a throw
                // leaves imageBytes null for the next step.
                if (!ImageBatchProcessor.IsUnsupportedImage(innerData))
                {
                    imageBytes = data;
                }
                if (imageBytes == null)
                {
                    imageBytes = ImageBatchProcessor.ToImageBytes(innerData);
                }
            }
            catch (Exception ex)
            {
                GetErrorLogger()?.Invoke(MethodBase.GetCurrentMethod(), ResourceStrings.LookupString(-337285463) + ex.ToString()?.Replace(ResourceStrings.LookupString(-337285501), ResourceStrings.LookupString(-337367624)));
            }
            try
            {
                // Second attempt, reached only when the first gave no bytes or threw.
                if (imageBytes == null)
                {
                    imageBytes = ImageConverter2.ConvertToPng(innerData);
                }
            }
            catch (Exception ex)
            {
                GetErrorLogger()?.Invoke(MethodBase.GetCurrentMethod(), ResourceStrings.LookupString(-337285386) + ex.ToString()?.Replace(ResourceStrings.LookupString(-337285501), ResourceStrings.LookupString(-337367624)));
            }
            // When both conversions fail, an image stored in the assembly's resources is used
            // instead and the substitution is logged.
            if (imageBytes == null)
            {
                using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(ResourceStrings.LookupString(-337285431)))
                {
                    MemoryStream memoryStream = new MemoryStream();
                    stream.CopyTo(memoryStream);
                    imageBytes = memoryStream.ToArray();
                }
                GetErrorLogger()?.Invoke(MethodBase.GetCurrentMethod(), ResourceStrings.LookupString(-337286896));
            }
            data = imageBytes;
        }
        // The counter prefix keeps names distinct even when every image shares the same
        // Description.
        string fileName = embeddedCount + (GetProject().Description ?? Path.GetRandomFileName());
        string path = Path.Combine(GetProject().Title, fileName);
        File.WriteAllBytes(path, data);
        int index = embeddedCount;
        writer.Stash().Append4(ResourceStrings.LookupString(-337286797)).Append5(index).Append4(path).InsertLine(lineIndex).Restore();
        // The key comes from the incoming bytes rather than the converted ones, so a repeat of the
        // same input skips conversion.
        embeddedIndices.Add(key, embeddedCount);
        lineIndex++;
        embeddedCount++;
        return index;
    }

    /// <summary>
    /// Expects each channel and alpha in 0 to 1; values are scaled to 0 to 255 and truncated, e.g.
    /// (1.0, 0.5, 0.0) with alpha 1 gives 0xFF7F0000.
    /// </summary>
    private static int ToArgb(Vector3D color, double alpha)
    {
        int red = (int)(color.X * 255.0);
        int green = (int)(color.Y * 255.0);
        int blue = (int)(color.Z * 255.0);
        int opacity = (int)(alpha * 255.0);
        return (red << 16) + (green << 8) + blue + (opacity << 24);
    }

    /// <summary>
    /// Reverses ToArgb for the colour channels and drops alpha, e.g. 0xFF7F0000 gives (1.0, about
    /// 0.498, 0.0).
    /// </summary>
    private static Vector3D FromArgb(int color)
    {
        double blue = color & 0xFF;
        double green = (color >> 8) & 0xFF;
        return new Vector3D(((color >> 16) & 0xFF) / 255.0, green / 255.0, blue / 255.0);
    }

    /// <summary>
    /// Opens a section; unlike BeginPage it does not require the previous section to be closed.
    /// </summary>
    public void BeginLayer(uint layer, AffineMatrix matrix, bool visible)
    {
        writer.Append4(ResourceStrings.LookupString(-337286815)).Append3(layer).Append9(matrix).Append10(visible).EndLine();
        sectionOpen = true;
    }

    public void WriteMatrix(Vector2D offset, Vector2D scale)
    {
        if (!sectionOpen)
        {
            throw new InvalidOperationException(ResourceStrings.LookupString(-337286825));
        }
        writer.Append4(ResourceStrings.LookupString(-337286751)).Append11(offset).Append11(scale).EndLine();
    }

    /// <summary>
    /// Shifts the item so that its position's whole-number part is removed, records the section's
    /// pixel size as parameters and writes the page header line.
    /// </summary>
    public void BeginPage(MovableItem item)
    {
        if (sectionOpen)
        {
            throw new InvalidOperationException(ResourceStrings.LookupString(-337286776));
        }
        int depthOrder = item.GetDepthOrder();
        double x = UnitMath.ScaledPointsToMm(item.GetPosition().X);
        double y = UnitMath.ScaledPointsToMm(item.GetPosition().Y);
        // Position values are converted and then truncated, e.g. 210.7 becomes 210; with a depth
        // of 10 the width parameter is then 2100.
        Vector2D size = new Vector2D(Math.Truncate(x), Math.Truncate(y));
        Vector2D offset = new Vector2D(UnitMath.MetersToPoints(size.X), UnitMath.MetersToPoints(size.Y));
        // The translation must come before GetTransform so that the written transform already
        // includes the shift.
        item.Translate(-offset);
        AffineMatrix transform = item.GetTransform();
        Vector2D min = Vector2D.Zero();
        Vector2D max = Vector2D.Zero();
        // Without a parent node the minimum and maximum are written as zero vectors.
        bool hasParent = item.GetParentNode() != null;
        if (hasParent)
        {
            min = item.GetParentNode().Min;
            max = item.GetParentNode().Max;
        }
        int width = (int)(size.X * GetSettings().GetDepth());
        int height = (int)(size.Y * GetSettings().GetDepth());
        // Keys include sectionNumber, so a second page with the same number would make Add throw.
        parameters.Add(string.Format(ResourceStrings.LookupString(-337286673), sectionNumber), width.ToString());
        parameters.Add(string.Format(ResourceStrings.LookupString(-337286699), sectionNumber), height.ToString());
        writer.Append4(ResourceStrings.LookupString(-337286717)).Append11(item.GetPosition()).Append11(item.GetAnchor()).Append5(depthOrder).Append7(GetSettings().GetDepth()).Append9(transform).Append10(hasParent).Append11(min).Append11(max).EndLine();
        sectionOpen = true;
    }

    public void EndPage()
    {
        if (!sectionOpen)
        {
            throw new InvalidOperationException(ResourceStrings.LookupString(-337287119));
        }
        writer.Append4(ResourceStrings.LookupString(-337287143)).EndLine();
        sectionOpen = false;
    }

    /// <summary>
    /// Closes an open page, optionally appends the closing line, then writes all parameters and
    /// returns every line in the writer.
    /// </summary>
    public List<string> FinishOutput(bool closeDocument)
    {
        if (sectionOpen)
        {
            EndPage();
        }
        if (closeDocument)
        {
            writer.Reset().Append4(ResourceStrings.LookupString(-337287153)).EndLine();
        }
        // Labels from the settings are added only for keys not already present, so the section
        // sizes from BeginPage win on a clash.
        foreach (KeyValuePair<string, string> item in GetSettings().GetLabels().Where(IsNewParameter))
        {
            parameters.Add(item.Key, item.Value);
        }
        writer.Append4(ResourceStrings.LookupString(-337287165)).Append13(parameters).EndLine();
        return writer.GetLines();
    }

    /// <summary>
    /// Writes one element, or recurses into its parts; elements whose Order is not a valid index
    /// into layers are skipped.
    /// </summary>
    public void RenderItem(FormElement element, AffineMatrix matrix, double scale, List<DrawingLoader.Layer> layers, BoundingBox2 bounds, bool enforceMinimum)
    {
        if (element.Order < 0 || element.Order > Enumerable.Count(layers) - 1)
        {
            return;
        }
        CircularArc arc = element as CircularArc;
        Segment segment = element as Segment;
        Contour contour = element as Contour;
        PathText text = element as PathText;
        LinkAnnotation link = element as LinkAnnotation;
        ContourGroup group = element as ContourGroup;
        Arc polyArc = element as Arc;
        // The checks run in this order and the first match wins, which matters for a type that
        // derives from another in the list.
        if (arc != null)
        {
            WriteArc(arc, matrix, bounds);
        }
        else if (segment != null)
        {
            WriteSegment(segment, matrix);
        }
        else if (contour != null)
        {
            WriteContour(contour, matrix, scale, enforceMinimum);
        }
        else if (text != null)
        {
            WriteText(text, matrix, scale, bounds);
        }
        else if (link != null)
        {
            WriteLink(link, matrix, scale);
        }
        else if (group != null)
        {
            foreach (FormElement item in group.Children)
            {
                RenderItem(item, matrix, scale, layers, bounds, enforceMinimum);
            }
        }
        else if (polyArc != null)
        {
            List<Vector2D> points = new List<Vector2D>();
            List<int> kinds = new List<int>();
            polyArc.CollectItems(ref points, ref kinds, new BoundingBox2());
            // Points come in pairs, each pair becoming one Segment that takes the kind of its
            // first point; the pairs are rendered through the same path as other segments.
            for (int i = 0; i < Enumerable.Count(points); i += 2)
            {
                Segment piece = new Segment(points[i], points[i + 1], kinds[i], polyArc.Order, default(uint?));
                RenderItem(piece, matrix, scale, layers, bounds, enforceMinimum);
            }
        }
        // Runs after every element, including each nested child, so no partial state carries over
        // to the next element.
        writer.Reset();
    }

    private void WriteLink(LinkAnnotation link, AffineMatrix matrix, double scale)
    {
        // Unsupported links and links with a non-finite origin are dropped without output.
        if (link == null || link.Kind == LinkAnnotation.LinkType.Unsupported)
        {
            return;
        }
        if (GeometryHelpers.IsNotFinite(link.Origin))
        {
            return;
        }
        Vector2D origin = matrix.TransformPoint(link.Origin);
        Vector2D destination = Vector2D.Zero();
        // Only GoTo links need a finite destination; the other kinds write a zero destination.
        if (link.Kind == LinkAnnotation.LinkType.GoTo)
        {
            if (GeometryHelpers.IsNotFinite(link.Destination))
            {
                return;
            }
            destination = matrix.TransformPoint(link.Destination);
        }
        string target = link.Target;
        int page = -1;
        // GoTo keeps the full target text, while EmbeddedGoTo and RemoteGoTo drop the page prefix
        // once it parses; the other kinds keep the target and page -1.
        switch (link.Kind)
        {
            case LinkAnnotation.LinkType.GoTo:
                page = ParsePageReference(target, out _);
                break;
            case LinkAnnotation.LinkType.EmbeddedGoTo:
            case LinkAnnotation.LinkType.RemoteGoTo:
                page = ParsePageReference(target, out target);
                break;
        }
        // The size is scaled by the scale factor alone, while the origin goes through the full
        // matrix.
        writer.Append4(ResourceStrings.LookupString(-337287068)).Append5(0).Append11(origin).Append7(link.Width * scale).Append7(link.Height * scale).Append4(target).Append5((int)link.Kind).Append11(destination).Append5(page).EndLine();
    }

    /// <summary>
    /// Splits "page/rest", e.g. "12/name" gives 12 and "name"; "/x", "a/b", null or empty give -1
    /// with rest unchanged. NumberStyles.None rejects signs and spaces.
    /// </summary>
    private static int ParsePageReference(string reference, out string rest)
    {
        rest = reference;
        if (string.IsNullOrEmpty(reference))
        {
            return -1;
        }
        int slashIndex = reference.IndexOf('/');
        if (slashIndex <= 0)
        {
            return -1;
        }
        int pageNumber;
        if (!int.TryParse(reference.Substring(0, slashIndex), NumberStyles.None, CultureInfo.InvariantCulture, out pageNumber))
        {
            return -1;
        }
        rest = reference.Substring(slashIndex + 1);
        return pageNumber;
    }

    private void WriteArc(CircularArc arc, AffineMatrix matrix, BoundingBox2 bounds)
    {
        if (arc == null || GeometryHelpers.IsNotFinite(arc.StartPoint) || GeometryHelpers.IsNotFinite(arc.Center) || GeometryHelpers.IsNotFinite(arc.EndPoint))
        {
            return;
        }
        // When the settings are enabled, the settings colour replaces the element's own; otherwise
        // the element's colour is made opaque when its alpha is zero.
        int color = (GetSettings().GetEnabled() ? ToArgb(GetSettings().GetOrigin(), 1.0) : EnsureOpaque(arc.Depth));
        double width = GetSettings().GetMargin();
        bool isArc = true;
        Vector2D start = matrix.TransformPoint(arc.StartPoint);
        Vector2D end = matrix.TransformPoint(arc.EndPoint);
        Vector2D center = matrix.TransformPoint(arc.Center);
        // With bounds given, the arc is dropped if any of its three transformed points lies
        // outside; segments have no such check.
        if (bounds != null && (!bounds.ContainsPoint(start) || !bounds.ContainsPoint(end) || !bounds.ContainsPoint(center)))
        {
            return;
        }
        writer.Append4(ResourceStrings.LookupString(-337287088)).Append5(color).Append7(width).Append10(isArc).Append11(start).Append11(end).Append11(center).EndLine();
    }

    private void WriteSegment(Segment segment, AffineMatrix matrix)
    {
        if (segment == null || GeometryHelpers.IsNotFinite(segment.Start) || GeometryHelpers.IsNotFinite(segment.End))
        {
            return;
        }
        int color = (GetSettings().GetEnabled() ? ToArgb(GetSettings().GetOrigin(), 1.0) : EnsureOpaque(segment.Depth));
        double width = GetSettings().GetMargin();
        bool isArc = false;
        Vector2D start = matrix.TransformPoint(segment.Start);
        Vector2D end = matrix.TransformPoint(segment.End);
        writer.Append4(ResourceStrings.LookupString(-337287094)).Append5(color).Append7(width).Append10(isArc).Append11(start).Append11(end).EndLine();
    }

    /// <summary>
    /// Chains directed edges into point loops: it follows the outgoing edge from each end vertex
    /// and consumes it, and when no edge leads on, it closes the loop and starts again from any
    /// remaining edge. Every edge is used once.
    /// </summary>
    private static List<List<Vector2D>> BuildLoops(IReadOnlyList<Vector2D> points, ICollection<(int, int)> edges)
    {
        if (edges.Count == 0)
        {
            return new List<List<Vector2D>>();
        }
        // Adjacency maps each start index to the list of end indices; emptied lists are removed so
        // that an empty dictionary means all edges are used.
        Dictionary<int, List<int>> adjacency = edges
            .GroupBy(((int, int) edge) => edge.Item1)
            .ToDictionary((IGrouping<int, (int, int)> group) => group.Key, (IGrouping<int, (int, int)> group) => group.Select(((int, int) edge) => edge.Item2).ToList());
        List<List<Vector2D>> closedLoops = new List<List<Vector2D>>();
        List<Vector2D> loop = new List<Vector2D>();
        (int, int) current = edges.First();
        adjacency[current.Item1].Remove(current.Item2);
        if (!adjacency[current.Item1].Any())
        {
            adjacency.Remove(current.Item1);
        }
        loop.Add(points[current.Item1]);
        loop.Add(points[current.Item2]);
        bool done = false;
        while (!done)
        {
            int endIndex = current.Item2;
            // For triangle edges (0,1),(1,2),(2,0) the walk starts at (0,1) and adds p2 then p0,
            // giving the loop p0, p1, p2, p0.
            if (adjacency.TryGetValue(endIndex, out var successors) && successors.Any())
            {
                int next = successors[0];
                successors.Remove(next);
                if (!successors.Any())
                {
                    adjacency.Remove(endIndex);
                }
                current = (endIndex, next);
                loop.Add(points[next]);
            }
            else
            {
                // Compares point values rather than indices; a chain that does not return to its
                // start is still added after the console message.
                if (loop[0] != loop[loop.Count - 1])
                {
                    Console.WriteLine(ResourceStrings.LookupString(-337286979));
                }
                closedLoops.Add(loop);
                loop = new List<Vector2D>();
                if (adjacency.Count > 0)
                {
                    KeyValuePair<int, List<int>> keyValuePair = adjacency.First();
                    current = (keyValuePair.Key, keyValuePair.Value[0]);
                    loop.Add(points[current.Item1]);
                    loop.Add(points[current.Item2]);
                    adjacency[current.Item1].Remove(current.Item2);
                    if (!adjacency[current.Item1].Any())
                    {
                        adjacency.Remove(current.Item1);
                    }
                }
                else
                {
                    done = true;
                }
            }
        }
        return closedLoops;
    }

    /// <summary>
    /// Each triangle adds its three edges in winding order; the loops traced from them are
    /// de-duplicated and then simplified by PatternMapper.
    /// </summary>
    private static List<List<Vector2D>> BuildOutlines(List<Vector2D> points, List<int> triangles)
    {
        if (!triangles.Any())
        {
            return new List<List<Vector2D>>();
        }
        List<(int, int)> triangleEdges = new List<(int, int)>();
        // The bound skips an incomplete trailing triple, e.g. with 7 indices only the triples
        // starting at 0 and 3 are used.
        for (int i = 0; i < triangles.Count - 2; i += 3)
        {
            (int, int) first = (triangles[i], triangles[i + 1]);
            (int, int) second = (triangles[i + 1], triangles[i + 2]);
            (int, int) third = (triangles[i + 2], triangles[i]);
            triangleEdges.Add(first);
            triangleEdges.Add(second);
            triangleEdges.Add(third);
        }
        PatternMapper mapper = new PatternMapper(RemoveDuplicateLoops(BuildLoops(points, triangleEdges)));
        return mapper.Simplify(8).ToPaths();
    }

    /// <summary>
    /// Loops are grouped by the sum of X + Y over their points and compared exactly within a group,
    /// so one loop starting at another point or running the other way is kept.
    /// </summary>
    private static List<List<Vector2D>> RemoveDuplicateLoops(List<List<Vector2D>> loops)
    {
        Dictionary<double, List<List<Vector2D>>> loopsBySum = new Dictionary<double, List<List<Vector2D>>>();
        foreach (List<Vector2D> loop in loops)
        {
            double sum = loop.Sum((Vector2D point) => point.X + point.Y);
            if (!loopsBySum.TryGetValue(sum, out var sameSum))
            {
                loopsBySum[sum] = new List<List<Vector2D>> { loop };
            }
            else if (!Enumerable.Any(sameSum, (List<Vector2D> other) => other.SequenceEqual(loop)))
            {
                loopsBySum[sum].Add(loop);
            }
        }
        // The result follows the dictionary's grouping rather than the input order.
        return Enumerable.ToList(Enumerable.SelectMany(loopsBySum.Values, (List<List<Vector2D>> group) => group));
    }

    /// <summary>
    /// Writes one filled or stroked shape with colours, thickness, optional texture mapping,
    /// points, edges and traced outlines.
    /// </summary>
    private void WriteContour(Contour contour, AffineMatrix matrix, double scale, bool enforceMinimum)
    {
        if (contour == null)
        {
            return;
        }
        Vector2D uv1 = Vector2D.Zero();
        Vector2D uv2 = Vector2D.Zero();
        Vector2D uv3 = Vector2D.Zero();
        Vector2D corner1 = Vector2D.Zero();
        Vector2D corner2 = Vector2D.Zero();
        Vector2D corner3 = Vector2D.Zero();
        List<List<Vector2D>> outlines = new List<List<Vector2D>>();
        int fillColor = EnsureOpaque(contour.EndDepth);
        int strokeColor = EnsureOpaque(contour.Depth);
        if (GetSettings().GetEnabled())
        {
            if (contour.Triangles.Count == 0)
            {
                strokeColor = ToArgb(GetSettings().GetOrigin(), 1.0);
            }
        }
        // With filled triangles, near-white fills and settings colours below 1 in all channels
        // give grey; a near-black fill equal to the stroke uses the settings colour; anything else
        // uses the settings colour with alpha 0. For example, fill 0xFF808080 with settings colour
        // (1,0,0) gives 0x00FF0000.
        if (GetSettings().GetEnabled() && contour.Triangles.Count > 0)
        {
            double alpha = 1.0;
            Vector3D fill = FromArgb(fillColor);
            double gray = (fill.X + fill.Y + fill.Z) / 3.0;
            Vector3D color = default(Vector3D);
            if ((GetSettings().GetOrigin().X < 1.0 && GetSettings().GetOrigin().Y < 1.0 && GetSettings().GetOrigin().Z < 1.0) || gray > 0.999)
            {
                color = new Vector3D(gray, gray, gray);
            }
            else if (gray < 0.001 && fill == FromArgb(strokeColor))
            {
                color = GetSettings().GetOrigin();
            }
            else
            {
                color = GetSettings().GetOrigin();
                alpha = 0.0;
            }
            fillColor = ToArgb(color, alpha);
            strokeColor = ToArgb(color, alpha);
        }
        double thickness = contour.Thickness * scale;
        // Raises thin lines to margin divided by depth, e.g. margin 0.5 and depth 10 give at least
        // 0.05.
        if (enforceMinimum && thickness < GetSettings().GetMargin() / GetSettings().GetDepth())
        {
            thickness = GetSettings().GetMargin() / GetSettings().GetDepth();
        }
        bool closed = contour.IsClosed;
        int dataIndex;
        if (contour.EmbeddedData != null)
        {
            // Registering can write an image file and insert an entry, so it happens while this
            // line is not yet being built.
            dataIndex = RegisterEmbeddedData(contour.EmbeddedData);
        }
        else
        {
            dataIndex = -1;
        }
        List<Vector2D> points = contour.Points.ConvertAll<Vector2D>(matrix.TransformPoint);
        List<int> edges = contour.Edges;
        outlines = BuildOutlines(points, contour.Triangles);
        if (dataIndex >= 0)
        {
            // Holes is read here as texture coordinates with Y flipped, indexed by the first
            // triangle's vertex indices.
            List<Vector2D> texture = Enumerable.ToList(Enumerable.Select(contour.Holes, (Vector2D point) => new Vector2D(point.X, 1.0 - point.Y)));
            if (texture.Count > 0 && contour.Triangles.Count >= 3)
            {
                uv1 = texture[contour.Triangles[0]];
                uv2 = texture[contour.Triangles[1]];
                uv3 = texture[contour.Triangles[2]];
                corner1 = points[contour.Triangles[0]];
                corner2 = points[contour.Triangles[1]];
                corner3 = points[contour.Triangles[2]];
            }
            else
            {
                // Without such coordinates the unit triangle is mapped to the points' bounding
                // box: (0,0) to the minimum, (1,0) to max X with min Y, (0,1) to min X with max Y.
                uv1 = new Vector2D(0.0, 0.0);
                uv2 = new Vector2D(1.0, 0.0);
                uv3 = new Vector2D(0.0, 1.0);
                Vector2D min = new Vector2D(Enumerable.Min(points, (Vector2D point) => point.X), Enumerable.Min(points, (Vector2D point) => point.Y));
                Vector2D max = new Vector2D(Enumerable.Max(points, (Vector2D point) => point.X), Enumerable.Max(points, (Vector2D point) => point.Y));
                corner1 = new Vector2D(min.X, min.Y);
                corner2 = new Vector2D(max.X, min.Y);
                corner3 = new Vector2D(min.X, max.Y);
            }
        }
        int gradientKind = MapGradientKind(contour.Kind);
        writer.Append4(ResourceStrings.LookupString(-337307300)).Append5(strokeColor).Append7(thickness).Append10(closed).Append5(dataIndex)
            .Append11(uv1)
            .Append11(uv2)
            .Append11(uv3)
            .Append11(corner1)
            .Append11(corner2)
            .Append11(corner3)
            .Append5(fillColor)
            .Append12(points)
            .Append12(edges)
            .Append12(outlines)
            .Append5(gradientKind)
            .EndLine();
    }

    /// <summary>
    /// Writes one text line with its font index, anchor, alignment code, transform values,
    /// characters and outline paths.
    /// </summary>
    private void WriteText(PathText text, AffineMatrix matrix, double scale, BoundingBox2 bounds)
    {
        try
        {
            if (text == null || GeometryHelpers.IsNotFinite(text.Position) || string.IsNullOrEmpty(text.Text.Trim()))
            {
                return;
            }
            Vector2D position = matrix.TransformPoint(text.Position);
            if (GeometryHelpers.IsNotFinite(position))
            {
                return;
            }
            // Throws KeyNotFoundException when RegisterFonts has not seen this text's font key
            // first.
            double size = text.Size * GetSettings().GetScale() * scale;
            string fontKey = GetFontKey(text);
            int fontIndex = fontIndices[fontKey];
            double width = 0.0;
            double height = 0.0;
            if (fontReaders.TryGetValue(fontKey, out var reader))
            {
                width = UnitMath.SumWeightedChars(reader, size, text.Text);
                height = UnitMath.WeightedLength(reader, size, text.Text);
                // The bounds check needs measured sizes, so it applies only to left-aligned texts
                // whose font was loaded.
                if (bounds != null && text.Alignment == PathText.AlignmentMode.Left)
                {
                    List<Vector2D> corners = new List<Vector2D>
                    {
                        new Vector2D(position.X, position.Y),
                        new Vector2D(position.X, position.Y + height),
                        new Vector2D(position.X + width, position.Y),
                        new Vector2D(position.X + width, position.Y + height)
                    };
                    foreach (Vector2D corner in corners)
                    {
                        if (!bounds.ContainsPoint(corner))
                        {
                            return;
                        }
                    }
                }
            }
            // The factor is applied after measuring, so the bounds check uses the unscaled size;
            // texts left under 0.001 are dropped.
            size = size * textHeightFactor;
            if (size < 0.001)
            {
                return;
            }
            int color = ((!GetSettings().GetEnabled()) ? EnsureOpaque(text.Depth) : ToArgb(GetSettings().GetOrigin(), 1.0));
            Vector2D anchor = position;
            // Left, Center and Right map to 0, 1 and 2; any other mode stays 0.
            int alignment = 0;
            if (text.Alignment == PathText.AlignmentMode.Left)
            {
                alignment = 0;
            }
            else if (text.Alignment == PathText.AlignmentMode.Center)
            {
                alignment = 1;
            }
            else if (text.Alignment == PathText.AlignmentMode.Right)
            {
                alignment = 2;
            }
            // Rotation is converted from radians to degrees.
            double rotation = text.Rotation * (180.0 / Math.PI);
            double scale2 = text.Scale2;
            double shear = text.Shear;
            double skew = text.Skew;
            string fontText = text.Text;
            bool reversed = text.Reversed;
            bool mirrored = text.Mirrored;
            bool usesCharIndices = text.UsesCharIndices;
            bool outlined = text.Outlined;
            List<ushort> charIndices = ((text.CharIndices != null) ? Enumerable.ToList(Enumerable.Select(text.CharIndices, (int index) => (ushort)index)) : new List<ushort>());
            if (privateUseFonts.Contains(fontIndex))
            {
                fontText = ToPrivateUse(fontText);
            }
            List<List<Vector2D>> paths = text.Paths?.Paths ?? new List<List<Vector2D>>();
            for (int i = 0; i < paths.Count; i++)
            {
                paths[i] = paths[i].ConvertAll<Vector2D>(matrix.TransformPoint);
            }
            writer.Append4(ResourceStrings.LookupString(-337287002)).Append5(color).Append5(useFallbackFont ? StaticConfig.BatchSize : fontIndex).Append11(anchor).Append5(alignment).Append7(rotation)
                .Append7(size)
                .Append7(scale2)
                .Append7(shear)
                .Append7(skew)
                .Append4(fontText)
                .Append10(reversed)
                .Append10(mirrored)
                .Append10(usesCharIndices)
                .Append10(outlined)
                .Append12(charIndices)
                .Append12(paths)
                .EndLine();
        }
        catch (SharpFont.FreeTypeException ex)
        {
            // ExecutionTooLong switches to the fallback only while StaticConfig is enabled, which
            // holds only when LoadFallbackFont registered the fallback entry. The exception is
            // always rethrown, so the caller must write the text again.
            if (ex.Error == SharpFont.Error.ExecutionTooLong && StaticConfig.IsEnabled())
            {
                GetErrorLogger()?.Invoke(MethodBase.GetCurrentMethod(), ResourceStrings.LookupString(-337287015));
                useFallbackFont = true;
            }
            throw;
        }
    }

    /// <summary>
    /// Runs the export tool with each argument wrapped between two fixed strings and returns the
    /// final argument string.
    /// </summary>
    private static string RunExporter(string[] arguments)
    {
        ProcessStartInfo processStartInfo = new ProcessStartInfo();
        processStartInfo.CreateNoWindow = true;
        foreach (string argument in arguments)
        {
            processStartInfo.Arguments = processStartInfo.Arguments + ResourceStrings.LookupString(-337301753) + argument + ResourceStrings.LookupString(-337286974);
        }
        if (GetToolPath() != null)
        {
            processStartInfo.FileName = GetToolPath();
        }
        else
        {
            string directoryName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            processStartInfo.FileName = Path.Combine(directoryName, ResourceStrings.LookupString(-337285582), ResourceStrings.LookupString(-337286341));
        }
        using (Process process = new Process())
        {
            processStartInfo.UseShellExecute = false;
            processStartInfo.RedirectStandardError = true;
            processStartInfo.RedirectStandardOutput = true;
            process.StartInfo = processStartInfo;
            process.Start();
            // Standard output is read asynchronously while standard error is read to its end, so
            // neither redirected pipe can fill up and stall the child process.
            var outputTask = process.StandardOutput.ReadToEndAsync();
            string errorText = process.StandardError.ReadToEnd();
            string outputText = outputTask.Result;
            // Waits up to 600000 ms, i.e. ten minutes.
            if (!process.WaitForExit(600000))
            {
                throw new Defaults();
            }
            // A companion file of the second argument may hold a 1-based line number, e.g. 3 skips
            // two lines and reports the third line of that file.
            string s = File.ReadAllText(arguments[1] + ResourceStrings.LookupString(-337286367));
            string errorOutput = string.Empty;
            if (int.TryParse(s, out var errorLine))
            {
                errorOutput = File.ReadLines(arguments[1]).Skip(errorLine - 1).FirstOrDefault();
            }
            GenerationException error = ErrorFactory.CreateError(process.ExitCode, errorText, outputText, errorOutput);
            if (error != null)
            {
                throw error;
            }
            // ErrorFactory is given the first chance to classify the failure; only a non-zero exit
            // it did not turn into an error gets the generic exception.
            if (process.ExitCode != 0)
            {
                throw new ExportProcessException(string.Format(ResourceStrings.LookupString(-337286378), process.ExitCode, errorText, outputText, processStartInfo.FileName, processStartInfo.Arguments, errorOutput));
            }
        }
        return processStartInfo.Arguments;
    }

    private static string WriteTextFile(string fileName, string content, string folder)
    {
        // Overwrites any existing file; Encoding.UTF8.GetBytes writes no byte-order mark.
        byte[] bytes = Encoding.UTF8.GetBytes(content + ResourceStrings.LookupString(-337286110));
        string path = Path.Combine(folder, fileName);
        File.WriteAllBytes(path, bytes);
        return path;
    }

    private static string AppendLines(string fileName, List<string> lines, string folder)
    {
        string path = Path.Combine(folder, fileName);
        // FileMode.Append creates the file if it is missing and otherwise adds to its end.
        using (FileStream fileStream = new FileStream(path, FileMode.Append))
        {
            foreach (string line in lines)
            {
                byte[] bytes = Encoding.UTF8.GetBytes(line + Environment.NewLine);
                fileStream.Write(bytes, 0, bytes.Length);
            }
        }
        return path;
    }

    /// <summary>
    /// Closes the output, writes the parameter, command and output-reference files into the working
    /// folder and runs the exporter on them.
    /// </summary>
    public List<string> ExportReport(bool mode)
    {
        List<string> commandLines = FinishOutput(mode);
        DateTime now = DateTime.Now;
        DateTime dateTime = now.ToLocalTime();
        // The output name is built from the local date and time, with colons replaced by dots,
        // plus the base name of the project's Code.
        string outputFile = Path.Combine(GetAppDataPath(), string.Format(ResourceStrings.LookupString(-337286268), dateTime.Year, dateTime.Month, dateTime.Day, dateTime.ToShortTimeString().Replace(':', '.'), Path.GetFileNameWithoutExtension(GetProject().Code)));
        string parametersFile = WriteTextFile(ResourceStrings.LookupString(-337286161), Path.ChangeExtension(GetProject().Code, ResourceStrings.LookupString(-337330527)), GetProject().Title);
        string commandsFile = AppendLines(ResourceStrings.LookupString(-337286179), commandLines, GetProject().Title);
        string outputReference = WriteTextFile(ResourceStrings.LookupString(-337286196), outputFile, GetProject().Title);
        try
        {
            RunExporter(new string[4] { ResourceStrings.LookupString(-337286207), commandsFile, parametersFile, outputReference });
            return commandLines;
        }
        finally
        {
            // The working folder is removed even when the exporter throws, so its files are gone
            // after any failure.
            Directory.Delete(GetProject().Title, recursive: true);
            finished = true;
        }
    }

    private bool IsNewParameter(KeyValuePair<string, string> parameter)
    {
        return !parameters.ContainsKey(parameter.Key);
    }

    /// <summary>
    /// Flat maps to 2, Radial to 1, and Linear as well as every other kind to 0.
    /// </summary>
    internal static int MapGradientKind(Contour.ContourKind kind)
    {
        switch (kind)
        {
            case Contour.ContourKind.Flat:
                return 2;
            case Contour.ContourKind.Linear:
                return 0;
            case Contour.ContourKind.Radial:
                return 1;
            default:
                return 0;
        }
    }
}
