/*
 * Turns drawing elements into text records written through a TabWriter, stages font and image
 * files in a per-instance working folder, and hands the records to an external converter process.
 * The constructor creates the working folder and the shared output folder. BeginPage or
 * BeginLayer, then the Draw methods, then EndPage append records; RegisterImage and
 * LoadFallbackFont insert definition records at lineIndex rather than appending them.
 * CollectRecords closes any open page and appends the gathered metadata. Export writes the records
 * and the path files, runs the converter, and deletes the working folder whether or not the run
 * succeeded. The converter path, output folder and error logger are static, so every instance
 * shares them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

internal sealed class PageRenderer
{
	/// <summary>
	/// The constructor writes the working folder path back into Subtitle, and Footer supplies the
	/// folder name and the prefix for image file names.
	/// </summary>
	private readonly ReportSettings settings;
	private bool exported;
	private readonly RenderOptions options;
	private static string converterPath;
	private static string outputFolder;
	private static Action<MethodBase, string> errorLogger;
	/// <summary>
	/// Next image id and the numeric suffix of its file name; it grows only when an image not seen
	/// before is written.
	/// </summary>
	private int imageCount;
	private int fontCount;
	/// <summary>
	/// Guards the record order: DrawPath and EndPage need it true, BeginPage needs it false, and
	/// BeginLayer also sets it.
	/// </summary>
	private bool pageOpen;
	/// <summary>
	/// Position where RegisterImage and LoadFallbackFont insert their definition lines; each of
	/// those inserts advances it by one, so the next definition lands after the previous one.
	/// </summary>
	private int lineIndex;
	private readonly TabWriter writer;
	/// <summary>
	/// Once DrawText's FreeType timeout handler sets this, GetFontKey returns the fallback key for
	/// every font and DrawText writes the fallback font id.
	/// </summary>
	private bool useFallbackFont;
	/// <summary>
	/// Maps the MD5 Base64 hash of the original payload bytes to an image id, so a repeated payload
	/// reuses one file and one record.
	/// </summary>
	private Dictionary<string, int> imageIds = new Dictionary<string, int>();
	/// <summary>
	/// Keyed by GetFontKey; DrawText needs an entry in fontIds for the key and uses a reader only,
	/// when one exists, to measure text for the bounds check.
	/// </summary>
	private Dictionary<string, IStreamReader> fontReaders = new Dictionary<string, IStreamReader>();
	private Dictionary<string, int> fontIds = new Dictionary<string, int>();
	/// <summary>
	/// Fonts whose characters are shifted into the 0xF000 range by ToSymbolCodePoints, both in the
	/// registered character list and in every drawn string.
	/// </summary>
	private HashSet<int> symbolFontIds = new HashSet<int>();
	private readonly MessageFactory messageFactory = new MessageFactory();
	/// <summary>
	/// Written as a single record by CollectRecords; BeginPage adds two entries keyed with
	/// pageNumber, and option metadata fills in only keys not yet present.
	/// </summary>
	private Dictionary<string, string> metadata = new Dictionary<string, string>();
	/// <summary>
	/// DrawText multiplies the font size by this factor after the bounds check, so text is measured
	/// at the unscaled size.
	/// </summary>
	private readonly double fontSizeFactor = 0.99088299933;
	private int pageNumber = 1;

	internal PageRenderer(RenderOptions options, ReportSettings settings)
	{
		this.settings = settings;
		// The working folder is base / pooled folder name / (Footer or a random name), where the
		// base is the temp path or the Subtitle already set. Because the combined path is stored
		// back into the settings object, a second renderer built from the same settings nests its
		// folder inside the first one's.
		string folderName = GetSettings().Footer;
		if (folderName == null)
		{
			folderName = Path.GetRandomFileName();
		}
		if (GetSettings().Subtitle == null)
		{
			GetSettings().Subtitle = Path.Combine(Path.GetTempPath(), StringPool.GetString(744465701), folderName);
		}
		else
		{
			GetSettings().Subtitle = Path.Combine(GetSettings().Subtitle, StringPool.GetString(744465701), folderName);
		}
		// An existing folder is emptied only when IsEnabled is set; otherwise CreateDirectory
		// leaves its earlier contents in place.
		if (Directory.Exists(GetSettings().Subtitle) && GetSettings().IsEnabled)
		{
			Directory.Delete(GetSettings().Subtitle, true);
		}
		Directory.CreateDirectory(GetSettings().Subtitle);
		this.options = options;
		// The default sits under the roaming application data folder and is stored statically, so
		// later instances keep it.
		if (GetOutputFolder() == null)
		{
			SetOutputFolder(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), StringPool.GetString(744465747)));
		}
		Directory.CreateDirectory(GetOutputFolder());
		writer = new TabWriter();
	}

	private ReportSettings GetSettings()
	{
		return settings;
	}

	private RenderOptions GetOptions()
	{
		return options;
	}

	private static string GetConverterPath()
	{
		return converterPath;
	}

	internal static void SetConverterPath(string path)
	{
		converterPath = path;
	}

	private static string GetOutputFolder()
	{
		return outputFolder;
	}

	internal static void SetOutputFolder(string folder)
	{
		outputFolder = folder;
	}

	private static Action<MethodBase, string> GetErrorLogger()
	{
		return errorLogger;
	}

	internal static void SetErrorLogger(Action<MethodBase, string> logger)
	{
		errorLogger = logger;
	}

	public void Flush()
	{
		writer.RemoveFilteredLines();
	}

	/// <summary>
	/// Adds full alpha only when the top byte is zero, e.g. 0x00123456 becomes 0xFF123456. Because
	/// the shift is arithmetic, a color that already has a high alpha is negative, gives a nonzero
	/// result, and is returned unchanged.
	/// </summary>
	private static int WithOpaqueAlpha(int color)
	{
		if (color >> 24 != 0)
		{
			return color;
		}
		return unchecked((int)(color | 0xFF000000L));
	}

	/// <summary>
	/// ORs each UTF-16 unit with 0xF000, e.g. 'A' (0x41) becomes U+F041 and 0x1234 becomes 0xF234.
	/// </summary>
	private static string ToSymbolCodePoints(string text)
	{
		return new string(text.Select(c => (char)(c | 0xF000)).ToArray());
	}

	private static string FormatCodePoint(char c)
	{
		return string.Format(StringPool.GetString(744465715), Convert.ToUInt16(c));
	}

	/// <summary>
	/// When the face reports a Unicode charmap, its characters are remapped and the font id is
	/// marked as a symbol font, so DrawText remaps its strings the same way. The font bytes are
	/// written only when non-empty, and the record lists each distinct character once.
	/// </summary>
	private void RegisterFont(string name, int fontId, byte[] data, string characters, bool bold, bool italic, FreeTypeFontFace face)
	{
		bool isSymbol = false;
		uint faceIndex = 0u;
		bool embedded = false;
		if (face != null)
		{
			faceIndex = (uint)face.GetFaceIndex();
			if (face.HasUnicodeCharmap())
			{
				characters = ToSymbolCodePoints(characters);
				symbolFontIds.Add(fontId);
				isSymbol = true;
			}
		}
		string path = Path.Combine(GetSettings().Subtitle, fontId.ToString() + StringPool.GetString(744473277));
		List<string> codePoints = new string(characters.Distinct().ToArray()).Select(FormatCodePoint).ToList();
		if (data.Any())
		{
			File.WriteAllBytes(path, data);
		}
		writer.Stash().Write(StringPool.GetString(744473836)).Write(fontId).Write(embedded).Write(faceIndex).Write(path).Write(name).Write(bold).Write(italic).Write(isSymbol).Write(codePoints).InsertLine(lineIndex).Restore();
	}

	/// <summary>
	/// With no fallback in force, the key joins the name with bool.ToString, e.g. "Arial", bold,
	/// not italic gives "ArialTrueFalse".
	/// </summary>
	private string GetFontKey(string fontName, bool bold, bool italic)
	{
		if (useFallbackFont)
		{
			return FallbackFont.Key;
		}
		return fontName + bold.ToString() + italic.ToString();
	}

	private string GetFontKey(BoundsShape text)
	{
		return GetFontKey(text.FontName, text.IsBold, text.IsItalic);
	}

	/// <summary>
	/// Takes the first file in the system Fonts folder whose name ends with the fallback suffix;
	/// with no match fontPath is null, File.Exists returns false, and nothing is registered. The
	/// Loaded flag is cleared first, so it is true only after a full success. Every exception,
	/// including a failed cast of the parsed face, is logged and not rethrown.
	/// </summary>
	private void LoadFallbackFont(List<BoundsShape> texts)
	{
		string fontPath = null;
		try
		{
			FallbackFont.SetLoaded(false);
			string[] files = Directory.GetFiles(Environment.GetFolderPath(Environment.SpecialFolder.Fonts));
			fontPath = Array.Find(files, file => file.EndsWith(FallbackFont.FileSuffix));
			if (File.Exists(fontPath))
			{
				byte[] data = File.ReadAllBytes(fontPath);
				string path = Path.Combine(GetSettings().Subtitle, string.Format(StringPool.GetString(744465769), FallbackFont.FontId));
				File.WriteAllBytes(path, data);
				// The record's character list covers the distinct characters of all given texts
				// joined together.
				string allText = texts.Select(text => text.Text).Aggregate(string.Empty, (left, right) => left + right);
				List<string> codePoints = new string(allText.Distinct().ToArray()).Select(FormatCodePoint).ToList();
				FreeTypeFontFace face = (FreeTypeFontFace)messageFactory.ConvertBytes(data, ConvertOptions.None);
				fontReaders[FallbackFont.Key] = (IStreamReader)face;
				fontIds[FallbackFont.Key] = FallbackFont.FontId;
				writer.Stash().Write(StringPool.GetString(744473836)).Write(FallbackFont.FontId).Write(false).Write(0).Write(path).Write(FallbackFont.FamilyName).Write(false).Write(false).Write(false).Write(codePoints).InsertLine(lineIndex).Restore();
				lineIndex++;
				FallbackFont.SetLoaded(true);
			}
		}
		catch (Exception ex)
		{
			GetErrorLogger()?.Invoke(MethodBase.GetCurrentMethod(), StringPool.GetString(744465819) + ex.Message);
		}
	}

	/// <summary>
	/// Deduplicates on the hash of the input bytes taken before any conversion, then tries in turn:
	/// the bytes as they are when no conversion is needed, ImageConverter.Convert, a PNG
	/// conversion, and finally an embedded resource image. Each failure is logged and passed on to
	/// the next step, so the method always ends with some image data unless the resource read
	/// itself throws.
	/// </summary>
	private int RegisterImage(byte[] data)
	{
		string hash = Hashing.ComputeMd5Base64(data);
		int existingId;
		if (imageIds.TryGetValue(hash, out existingId))
		{
			return existingId;
		}
		byte[] imageData;
		using (MemoryStream stream = new MemoryStream(data))
		{
			imageData = null;
			try
			{
				if (!ImageConverter.NeedsConversion(stream))
				{
					imageData = data;
				}
				if (imageData == null)
				{
					imageData = ImageConverter.Convert(stream);
				}
			}
			catch (Exception ex)
			{
				GetErrorLogger()?.Invoke(MethodBase.GetCurrentMethod(), StringPool.GetString(744465884) + ex.ToString()?.Replace(StringPool.GetString(744465906), StringPool.GetString(744416922)));
			}
			try
			{
				if (imageData == null)
				{
					imageData = PngImageConverter.ConvertToPng(stream);
				}
			}
			catch (Exception ex)
			{
				GetErrorLogger()?.Invoke(MethodBase.GetCurrentMethod(), StringPool.GetString(744465897) + ex.ToString()?.Replace(StringPool.GetString(744465906), StringPool.GetString(744416922)));
			}
			if (imageData == null)
			{
				using (Stream resource = Assembly.GetExecutingAssembly().GetManifestResourceStream(StringPool.GetString(744464956)))
				{
					MemoryStream copy = new MemoryStream();
					resource.CopyTo(copy);
					imageData = copy.ToArray();
				}
				GetErrorLogger()?.Invoke(MethodBase.GetCurrentMethod(), StringPool.GetString(744464967));
			}
			data = imageData;
		}
		// With Footer "job" and imageCount 3 the file is "job3"; with a null Footer, every call
		// draws a new random prefix.
		string fileName = (GetSettings().Footer ?? Path.GetRandomFileName()) + imageCount.ToString(CultureInfo.InvariantCulture);
		string path = Path.Combine(GetSettings().Subtitle, fileName);
		File.WriteAllBytes(path, data);
		int imageId = imageCount;
		// The id is captured before imageCount is incremented, so the record, the hash entry and
		// the returned value all carry the same number.
		writer.Stash().Write(StringPool.GetString(744464994)).Write(imageId).Write(path).InsertLine(lineIndex).Restore();
		imageIds.Add(hash, imageCount);
		lineIndex++;
		imageCount++;
		return imageId;
	}

	/// <summary>
	/// Components are expected in 0..1, are scaled by 255 and truncated, e.g. (1, 0.5, 0) with
	/// alpha 1 gives 0xFFFF7F00. The parts are added rather than masked, so a value above 1 carries
	/// into the next byte.
	/// </summary>
	private static int ToArgb(Vector32 color, double alpha)
	{
		int red = (int)(color.X * 255d);
		int green = (int)(color.Y * 255d);
		int blue = (int)(color.Z * 255d);
		int alphaValue = (int)(alpha * 255d);
		return (red << 16) + (green << 8) + blue + (alphaValue << 24);
	}

	/// <summary>
	/// Drops the alpha and scales each channel back to 0..1; after ToArgb's truncation, 0.5 comes
	/// back as 127/255 ≈ 0.498.
	/// </summary>
	private static Vector32 FromArgb(int color)
	{
		double blue = color & 255;
		double green = color >> 8 & 255;
		return new Vector32((color >> 16 & 255) / 255d, green / 255d, blue / 255d);
	}

	/// <summary>
	/// Also sets pageOpen, so path records may follow a layer without a page, and a BeginPage after
	/// it throws.
	/// </summary>
	public void BeginLayer(uint layerId, AffineTransform transform, bool visible)
	{
		writer.Write(StringPool.GetString(744465044)).Write(layerId).Write(transform).Write(visible).EndLine();
		pageOpen = true;
	}

	public void DrawPath(Point2D from, Point2D to)
	{
		if (!pageOpen)
		{
			throw new InvalidOperationException(StringPool.GetString(744465030));
		}
		writer.Write(StringPool.GetString(744465108)).Write(from).Write(to).EndLine();
	}

	/// <summary>
	/// Throws if a page or layer is still open.
	/// </summary>
	public void BeginPage(Cursor page)
	{
		if (pageOpen)
		{
			throw new InvalidOperationException(StringPool.GetString(744465151));
		}
		int index = page.Index();
		// The origin is converted from thousandths of points to millimetres and truncated to whole
		// millimetres, e.g. 12.7 becomes 12. Those whole values go through MetresToPoints, and the
		// page is shifted back by the result.
		double originX = UnitConverter2.ThousandthPointsToMillimetres(page.Origin().X);
		double originY = UnitConverter2.ThousandthPointsToMillimetres(page.Origin().Y);
		Point2D offsetMillimetres = new Point2D(Math.Truncate(originX), Math.Truncate(originY));
		Point2D offset = new Point2D(UnitConverter2.MetresToPoints(offsetMillimetres.X), UnitConverter2.MetresToPoints(offsetMillimetres.Y));
		page.Shift(-offset);
		AffineTransform transform = page.Transform();
		Point2D clipMin = Point2D.Zero();
		Point2D clipMax = Point2D.Zero();
		// The clip comes from the parent's bounds when there is a parent; otherwise both corners
		// stay zero and hasClip is false.
		bool hasClip = page.Parent() != null;
		if (hasClip)
		{
			clipMin = page.Parent().Min;
			clipMax = page.Parent().Max;
		}
		// The metadata offsets are the whole-millimetre values times the resolution, truncated,
		// e.g. 12 at resolution 10 gives 120. Dictionary.Add throws if the same pageNumber keys
		// are added twice.
		int offsetX = (int)(offsetMillimetres.X * GetOptions().GetResolution());
		int offsetY = (int)(offsetMillimetres.Y * GetOptions().GetResolution());
		metadata.Add(string.Format(StringPool.GetString(744465182), pageNumber), offsetX.ToString());
		metadata.Add(string.Format(StringPool.GetString(744465160), pageNumber), offsetY.ToString());
		writer.Write(StringPool.GetString(744465202)).Write(page.Origin()).Write(page.Target()).Write(index).Write(GetOptions().GetResolution()).Write(transform).Write(hasClip).Write(clipMin).Write(clipMax).EndLine();
		pageOpen = true;
	}

	public void EndPage()
	{
		if (!pageOpen)
		{
			throw new InvalidOperationException(StringPool.GetString(744465188));
		}
		writer.Write(StringPool.GetString(744465228)).EndLine();
		pageOpen = false;
	}

	/// <summary>
	/// Ends an open page first. When reset is true the writer is cleared and a header record starts
	/// the list. Option metadata is merged only for missing keys, so the page offsets from
	/// BeginPage win, and the metadata record is always the last line.
	/// </summary>
	public List<string> CollectRecords(bool reset)
	{
		if (pageOpen)
		{
			EndPage();
		}
		if (reset)
		{
			writer.Reset().Write(StringPool.GetString(744465278)).EndLine();
		}
		foreach (KeyValuePair<string, string> pair in GetOptions().GetMetadata().Where(IsNewMetadataKey))
		{
			metadata.Add(pair.Key, pair.Value);
		}
		writer.Write(StringPool.GetString(744465266)).Write(metadata).EndLine();
		return writer.GetLines();
	}

	/// <summary>
	/// Elements whose Depth lies outside 0..entries.Count-1 are skipped entirely, including all of
	/// a group's children. Otherwise the first matching type is drawn, and groups recurse with the
	/// same arguments.
	/// </summary>
	public void DrawElement(XmlElementBase2 element, AffineTransform transform, double scale, List<FileCatalog.CatalogEntry> entries, BoundingBox3 bounds, bool enforceMinWidth)
	{
		if (element.Depth < 0 || element.Depth > entries.Count - 1)
		{
			return;
		}
		if (element is ArcElement arc)
		{
			DrawArc(arc, transform, bounds);
		}
		else if (element is Segment segment)
		{
			DrawSegment(segment, transform);
		}
		else if (element is PolygonShape polygon)
		{
			DrawPolygon(polygon, transform, scale, enforceMinWidth);
		}
		else if (element is BoundsShape text)
		{
			DrawText(text, transform, scale, bounds);
		}
		else if (element is LinkElement link)
		{
			DrawLink(link, transform, scale);
		}
		else if (element is ElementGroup group)
		{
			foreach (XmlElementBase2 child in group.Children)
			{
				DrawElement(child, transform, scale, entries, bounds, enforceMinWidth);
			}
		}
		else if (element is EllipticArc ellipse)
		{
			// The ellipse is flattened by CollectEntries into point pairs; pair i, i+1 becomes a
			// Segment with the color at index i and the ellipse's depth, so it passes the same
			// depth check.
			List<Point2D> points = new List<Point2D>();
			List<int> colors = new List<int>();
			ellipse.CollectEntries(ref points, ref colors, new BoundingBox3());
			for (int i = 0; i < points.Count; i += 2)
			{
				Segment part = new Segment(points[i], points[i + 1], colors[i], ellipse.Depth, null);
				DrawElement(part, transform, scale, entries, bounds, enforceMinWidth);
			}
		}
		writer.Reset();
	}

	/// <summary>
	/// Only GoTo links need a valid destination; for other types the destination stays zero.
	/// </summary>
	private void DrawLink(LinkElement link, AffineTransform transform, double scale)
	{
		if (link == null)
		{
			return;
		}
		if (link.Type == LinkElement.LinkType.None)
		{
			return;
		}
		if (GeometryHelpers.IsInvalidPoint(link.Position))
		{
			return;
		}
		Point2D position = transform.TransformPoint(link.Position);
		Point2D destination = Point2D.Zero();
		if (link.Type == LinkElement.LinkType.GoTo)
		{
			if (GeometryHelpers.IsInvalidPoint(link.Destination))
			{
				return;
			}
			destination = transform.TransformPoint(link.Destination);
		}
		string target = link.Target;
		int pageIndex = -1;
		LinkElement.LinkType type = link.Type;
		// GoTo keeps the target text unchanged and takes only the page index; remote and embedded
		// links also have their "n/" prefix removed from the target.
		if (type == LinkElement.LinkType.GoTo)
		{
			string ignored;
			pageIndex = ParsePageReference(target, out ignored);
		}
		else if (type == LinkElement.LinkType.GoToRemote || type == LinkElement.LinkType.GoToEmbedded)
		{
			pageIndex = ParsePageReference(target, out target);
		}
		writer.Write(StringPool.GetString(744465307)).Write(0).Write(position).Write(link.Width * scale).Write(link.Height * scale).Write(target).Write((int)link.Type).Write(destination).Write(pageIndex).EndLine();
	}

	/// <summary>
	/// "3/file.pdf" returns 3 with rest "file.pdf". "/x", "abc" and "" return -1 with rest
	/// unchanged, and because of NumberStyles.None so do "-1/x" and " 2/x".
	/// </summary>
	private static int ParsePageReference(string reference, out string rest)
	{
		rest = reference;
		if (string.IsNullOrEmpty(reference))
		{
			return -1;
		}
		int separator = reference.IndexOf('/');
		if (separator <= 0)
		{
			return -1;
		}
		int pageIndex;
		if (!int.TryParse(reference.Substring(0, separator), NumberStyles.None, CultureInfo.InvariantCulture, out pageIndex))
		{
			return -1;
		}
		rest = reference.Substring(separator + 1);
		return pageIndex;
	}

	private void DrawArc(ArcElement arc, AffineTransform transform, BoundingBox3 bounds)
	{
		if (arc == null)
		{
			return;
		}
		if (GeometryHelpers.IsInvalidPoint(arc.StartPoint) || GeometryHelpers.IsInvalidPoint(arc.Center) || GeometryHelpers.IsInvalidPoint(arc.EndPoint))
		{
			return;
		}
		// An override color is forced to full alpha; otherwise arc.Order is used as the color,
		// with full alpha added when its alpha byte is zero.
		int color = GetOptions().UseOverrideColor() ? ToArgb(GetOptions().GetOverrideColor(), 1d) : WithOpaqueAlpha(arc.Order);
		double width = GetOptions().GetLineWidth();
		bool isArc = true;
		Point2D start = transform.TransformPoint(arc.StartPoint);
		Point2D end = transform.TransformPoint(arc.EndPoint);
		Point2D center = transform.TransformPoint(arc.Center);
		// When bounds are given, the arc is dropped unless the start, end and center points all
		// lie inside them after the transform.
		if (bounds != null)
		{
			if (!bounds.Contains(start) || !bounds.Contains(end) || !bounds.Contains(center))
			{
				return;
			}
		}
		writer.Write(StringPool.GetString(744465287)).Write(color).Write(width).Write(isArc).Write(start).Write(end).Write(center).EndLine();
	}

	/// <summary>
	/// Unlike DrawArc, no bounds check is applied to segments.
	/// </summary>
	private void DrawSegment(Segment segment, AffineTransform transform)
	{
		if (segment == null)
		{
			return;
		}
		if (GeometryHelpers.IsInvalidPoint(segment.Start) || GeometryHelpers.IsInvalidPoint(segment.End))
		{
			return;
		}
		int color = GetOptions().UseOverrideColor() ? ToArgb(GetOptions().GetOverrideColor(), 1d) : WithOpaqueAlpha(segment.Order);
		double width = GetOptions().GetLineWidth();
		bool isArc = false;
		Point2D start = transform.TransformPoint(segment.Start);
		Point2D end = transform.TransformPoint(segment.End);
		writer.Write(StringPool.GetString(744465341)).Write(color).Write(width).Write(isArc).Write(start).Write(end).EndLine();
	}

	/// <summary>
	/// Treats each pair as a directed edge and uses every edge once. It walks from the first edge,
	/// following the first unused outgoing edge at each vertex and removing it, until no edge
	/// leaves the current vertex. It then closes the loop and restarts from the first remaining
	/// vertex in the adjacency map. Example: edges 0→1, 1→2, 2→0 give the single loop p0, p1, p2,
	/// p0.
	/// </summary>
	private static List<List<Point2D>> BuildLoops(IReadOnlyList<Point2D> points, ICollection<(int, int)> edges)
	{
		if (edges.Count == 0)
		{
			return new List<List<Point2D>>();
		}
		Dictionary<int, List<int>> adjacency = edges.GroupBy(edge => edge.Item1).ToDictionary(group => group.Key, group => group.Select(edge => edge.Item2).ToList());
		List<List<Point2D>> loops = new List<List<Point2D>>();
		List<Point2D> current = new List<Point2D>();
		(int, int) currentEdge = edges.First();
		adjacency[currentEdge.Item1].Remove(currentEdge.Item2);
		if (!adjacency[currentEdge.Item1].Any())
		{
			adjacency.Remove(currentEdge.Item1);
		}
		current.Add(points[currentEdge.Item1]);
		current.Add(points[currentEdge.Item2]);
		bool done = false;
		while (!done)
		{
			int from = currentEdge.Item2;
			List<int> targets;
			if (adjacency.TryGetValue(from, out targets) && targets.Any())
			{
				int to = targets[0];
				targets.Remove(to);
				if (!targets.Any())
				{
					adjacency.Remove(from);
				}
				currentEdge = (from, to);
				current.Add(points[to]);
			}
			else
			{
				// A loop whose last point differs from its first is still kept; only a console
				// message is written.
				if (current[0] != current[current.Count - 1])
				{
					Console.WriteLine(StringPool.GetString(744465328));
				}
				loops.Add(current);
				current = new List<Point2D>();
				if (adjacency.Count > 0)
				{
					KeyValuePair<int, List<int>> first = adjacency.First();
					currentEdge = (first.Key, first.Value[0]);
					current.Add(points[currentEdge.Item1]);
					current.Add(points[currentEdge.Item2]);
					adjacency[currentEdge.Item1].Remove(currentEdge.Item2);
					if (!adjacency[currentEdge.Item1].Any())
					{
						adjacency.Remove(currentEdge.Item1);
					}
				}
				else
				{
					done = true;
				}
			}
		}
		return loops;
	}

	private static List<List<Point2D>> BuildOutline(List<Point2D> points, List<int> triangles)
	{
		if (!triangles.Any())
		{
			return new List<List<Point2D>>();
		}
		List<(int, int)> edges = new List<(int, int)>();
		// Each triangle i, i+1, i+2 adds three directed edges; leftover indices are ignored, e.g.
		// 7 indices give two triangles.
		for (int i = 0; i < triangles.Count - 2; i += 3)
		{
			edges.Add((triangles[i], triangles[i + 1]));
			edges.Add((triangles[i + 1], triangles[i + 2]));
			edges.Add((triangles[i + 2], triangles[i]));
		}
		// Loops are deduplicated before CurveSmoother runs Smooth(8), and the smoothed loops are
		// returned.
		CurveSmoother smoother = new CurveSmoother(RemoveDuplicateLoops(BuildLoops(points, edges)));
		return smoother.Smooth(8).GetLoops();
	}

	/// <summary>
	/// Groups loops by the sum of X+Y over their points and drops a loop only when an earlier loop
	/// in its group has the same points in the same order. A rotated or reversed copy is kept.
	/// </summary>
	private static List<List<Point2D>> RemoveDuplicateLoops(List<List<Point2D>> loops)
	{
		Dictionary<double, List<List<Point2D>>> loopsByChecksum = new Dictionary<double, List<List<Point2D>>>();
		foreach (List<Point2D> loop in loops)
		{
			double checksum = loop.Sum(point => point.X + point.Y);
			List<List<Point2D>> existing;
			if (!loopsByChecksum.TryGetValue(checksum, out existing))
			{
				loopsByChecksum[checksum] = new List<List<Point2D>> { loop };
			}
			else if (!existing.Any(other => other.SequenceEqual(loop)))
			{
				loopsByChecksum[checksum].Add(loop);
			}
		}
		return loopsByChecksum.Values.SelectMany(group => group).ToList();
	}

	private void DrawPolygon(PolygonShape polygon, AffineTransform transform, double scale, bool enforceMinWidth)
	{
		if (polygon == null)
		{
			return;
		}
		Point2D textureA = Point2D.Zero();
		Point2D textureB = Point2D.Zero();
		Point2D textureC = Point2D.Zero();
		Point2D cornerA = Point2D.Zero();
		Point2D cornerB = Point2D.Zero();
		Point2D cornerC = Point2D.Zero();
		// Fill starts from Level and stroke from Order, each given full alpha when its alpha byte
		// is zero.
		int fillColor = WithOpaqueAlpha(polygon.Level);
		int strokeColor = WithOpaqueAlpha(polygon.Order);
		if (GetOptions().UseOverrideColor())
		{
			if (polygon.Triangles.Count == 0)
			{
				strokeColor = ToArgb(GetOptions().GetOverrideColor(), 1d);
			}
		}
		// With triangles, fill and stroke share one color. Gray is chosen when every override
		// channel is below 1 or the fill is near white, e.g. override (0.5, 0.5, 0.5). Opaque
		// override is chosen when the fill is near black and equal to the stroke, e.g. red (1, 0,
		// 0) over black. In any other case the override is used with alpha 0.
		if (GetOptions().UseOverrideColor() && polygon.Triangles.Count > 0)
		{
			double alpha = 1d;
			Vector32 fill = FromArgb(fillColor);
			double gray = (fill.X + fill.Y + fill.Z) / 3d;
			Vector32 color;
			if (GetOptions().GetOverrideColor().X < 1d && GetOptions().GetOverrideColor().Y < 1d && GetOptions().GetOverrideColor().Z < 1d || gray > 0.999)
			{
				color = new Vector32(gray, gray, gray);
			}
			else if (gray < 0.001 && fill == FromArgb(strokeColor))
			{
				color = GetOptions().GetOverrideColor();
			}
			else
			{
				color = GetOptions().GetOverrideColor();
				alpha = 0d;
			}
			fillColor = ToArgb(color, alpha);
			strokeColor = ToArgb(color, alpha);
		}
		double width = polygon.Thickness * scale;
		// Raises a thin width to lineWidth / resolution, e.g. line width 2 at resolution 10 gives
		// a minimum of 0.2.
		if (enforceMinWidth && width < GetOptions().GetLineWidth() / GetOptions().GetResolution())
		{
			width = GetOptions().GetLineWidth() / GetOptions().GetResolution();
		}
		bool selectable = polygon.Selectable;
		int imageId;
		if (polygon.Payload != null)
		{
			imageId = RegisterImage(polygon.Payload);
		}
		else
		{
			imageId = -1;
		}
		List<Point2D> points = polygon.Points.ConvertAll<Point2D>(transform.TransformPoint);
		List<int> edges = polygon.Edges;
		List<List<Point2D>> outline = BuildOutline(points, polygon.Triangles);
		if (imageId >= 0)
		{
			// The texture mapping uses the first triangle's three vertices and their texture
			// coordinates, with Y flipped to 1 - y. The index values of that triangle must be
			// valid for ExtraPoints.
			List<Point2D> textureCoordinates = polygon.ExtraPoints.Select(point => new Point2D(point.X, 1d - point.Y)).ToList();
			if (textureCoordinates.Count > 0 && polygon.Triangles.Count >= 3)
			{
				textureA = textureCoordinates[polygon.Triangles[0]];
				textureB = textureCoordinates[polygon.Triangles[1]];
				textureC = textureCoordinates[polygon.Triangles[2]];
				cornerA = points[polygon.Triangles[0]];
				cornerB = points[polygon.Triangles[1]];
				cornerC = points[polygon.Triangles[2]];
			}
			else
			{
				// Without texture coordinates or a triangle, the unit square corners (0,0), (1,0)
				// and (0,1) map to the min, (maxX, minY) and (minX, maxY) corners of the
				// transformed points' bounding box.
				textureA = new Point2D(0d, 0d);
				textureB = new Point2D(1d, 0d);
				textureC = new Point2D(0d, 1d);
				Point2D min = new Point2D(points.Min(point => point.X), points.Min(point => point.Y));
				Point2D max = new Point2D(points.Max(point => point.X), points.Max(point => point.Y));
				cornerA = new Point2D(min.X, min.Y);
				cornerB = new Point2D(max.X, min.Y);
				cornerC = new Point2D(min.X, max.Y);
			}
		}
		int capType = MapCapType(polygon.Kind);
		writer.Write(StringPool.GetString(744477331)).Write(strokeColor).Write(width).Write(selectable).Write(imageId).Write(textureA).Write(textureB).Write(textureC).Write(cornerA).Write(cornerB).Write(cornerC).Write(fillColor).Write(points).Write(edges).Write(outline).Write(capType).EndLine();
	}

	private void DrawText(BoundsShape text, AffineTransform transform, double scale, BoundingBox3 bounds)
	{
		try
		{
			if (text == null)
			{
				return;
			}
			// Texts that are empty or only whitespace, or that have an invalid position before or
			// after the transform, are skipped.
			if (GeometryHelpers.IsInvalidPoint(text.Position) || string.IsNullOrEmpty(text.Text.Trim()))
			{
				return;
			}
			Point2D position = transform.TransformPoint(text.Position);
			if (GeometryHelpers.IsInvalidPoint(position))
			{
				return;
			}
			double fontSize = text.FontSize * GetOptions().GetFontScale() * scale;
			string fontKey = GetFontKey(text);
			// The font key must already be in fontIds.
			int fontId = fontIds[fontKey];
			IStreamReader reader;
			if (fontReaders.TryGetValue(fontKey, out reader))
			{
				double extentX = UnitConverter2.MeasureString(reader, fontSize, text.Text);
				double extentY = UnitConverter2.MeasureTextWidth(reader, fontSize, text.Text);
				// The bounds check runs only when a reader exists, bounds are given and the
				// alignment is None. The text is dropped if any corner of the rectangle spanned by
				// the two measured extents from the position falls outside.
				if (bounds != null && text.Alignment == BoundsShape.TextAlignment.None)
				{
					List<Point2D> corners = new List<Point2D>
					{
						new Point2D(position.X, position.Y),
						new Point2D(position.X, position.Y + extentY),
						new Point2D(position.X + extentX, position.Y),
						new Point2D(position.X + extentX, position.Y + extentY)
					};
					foreach (Point2D corner in corners)
					{
						if (!bounds.Contains(corner))
						{
							return;
						}
					}
				}
			}
			fontSize = fontSize * fontSizeFactor;
			if (fontSize < 0.001)
			{
				return;
			}
			int color = GetOptions().UseOverrideColor() ? ToArgb(GetOptions().GetOverrideColor(), 1d) : WithOpaqueAlpha(text.Order);
			Point2D origin = position;
			int alignment = 0;
			// Alignment codes: Left is 1, Right is 2, and None or any other alignment is 0.
			if (text.Alignment != BoundsShape.TextAlignment.None)
			{
				if (text.Alignment == BoundsShape.TextAlignment.Left)
				{
					alignment = 1;
				}
				else if (text.Alignment == BoundsShape.TextAlignment.Right)
				{
					alignment = 2;
				}
			}
			// Radians to degrees, e.g. π/2 gives 90.
			double rotation = text.Rotation * 57.29577951308232;
			double characterSpacing = text.CharSpacing;
			double wordSpacing = text.WordSpacing;
			double horizontalScale = text.HorizontalScale;
			string content = text.Text;
			bool bold = text.IsBold;
			bool italic = text.IsItalic;
			bool underline = text.IsUnderline;
			bool strikeout = text.IsStrikeout;
			List<ushort> glyphs = text.GlyphIds == null ? new List<ushort>() : text.GlyphIds.Select(glyph => (ushort)glyph).ToList();
			if (symbolFontIds.Contains(fontId))
			{
				content = ToSymbolCodePoints(content);
			}
			// This replaces the entries of the element's own clip list, so that clip stays in
			// transformed coordinates after the call.
			List<List<Point2D>> clip = text.Clip?.Loops ?? new List<List<Point2D>>();
			for (int i = 0; i < clip.Count; i++)
			{
				clip[i] = clip[i].ConvertAll<Point2D>(transform.TransformPoint);
			}
			writer.Write(StringPool.GetString(744465369)).Write(color).Write(useFallbackFont ? FallbackFont.FontId : fontId).Write(origin).Write(alignment).Write(rotation).Write(fontSize).Write(characterSpacing).Write(wordSpacing).Write(horizontalScale).Write(content).Write(bold).Write(italic).Write(underline).Write(strikeout).Write(glyphs).Write(clip).EndLine();
		}
		catch (SharpFont.FreeTypeException ex)
		{
			// On a FreeType execution timeout with a loaded fallback, later texts switch to the
			// fallback font, but the exception is still rethrown, so this text is not drawn by
			// this call.
			if (ex.Error == SharpFont.Error.ExecutionTooLong && FallbackFont.IsLoaded())
			{
				GetErrorLogger()?.Invoke(MethodBase.GetCurrentMethod(), StringPool.GetString(744465356));
				useFallbackFont = true;
			}
			throw;
		}
	}

	/// <summary>
	/// Wraps each argument in pooled prefix and suffix strings and joins them into one command
	/// line. The executable comes from the static converter path, or else from a fixed folder
	/// beside the executing assembly.
	/// </summary>
	private static string RunConverter(string[] arguments)
	{
		ProcessStartInfo startInfo = new ProcessStartInfo();
		startInfo.CreateNoWindow = true;
		foreach (string argument in arguments)
		{
			startInfo.Arguments = startInfo.Arguments + StringPool.GetString(744481829) + argument + StringPool.GetString(744464437);
		}
		if (GetConverterPath() != null)
		{
			startInfo.FileName = GetConverterPath();
		}
		else
		{
			string folder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			startInfo.FileName = Path.Combine(folder, StringPool.GetString(744465701), StringPool.GetString(744464426));
		}
		using (Process process = new Process())
		{
			startInfo.UseShellExecute = false;
			startInfo.RedirectStandardError = true;
			startInfo.RedirectStandardOutput = true;
			process.StartInfo = startInfo;
			process.Start();
			// Stdout is read asynchronously while stderr is read synchronously, so neither
			// redirected pipe can fill and stall the child while the other is being drained.
			Task<string> outputReader = process.StandardOutput.ReadToEndAsync();
			string error = process.StandardError.ReadToEnd();
			string output = outputReader.Result;
			// WaitForExit takes milliseconds, so the converter has ten minutes.
			if (!process.WaitForExit(600000))
			{
				throw new EndpointSettings();
			}
			// A file named after arguments[1] plus a pooled suffix is read for a line number. When
			// it parses, that 1-based line of the arguments[1] file is attached to any error.
			string lineText = File.ReadAllText(arguments[1] + StringPool.GetString(744464468));
			string failedLine = string.Empty;
			int lineNumber;
			if (int.TryParse(lineText, out lineNumber))
			{
				failedLine = File.ReadLines(arguments[1]).Skip(lineNumber - 1).FirstOrDefault();
			}
			// ErrorFactory's mapping is tried first; a nonzero exit it does not map becomes a
			// ConverterException carrying the exit code, both streams, the command and the failing
			// line.
			ContextException exception = ErrorFactory.Create(process.ExitCode, error, output, failedLine);
			if (exception != null)
			{
				throw exception;
			}
			if (process.ExitCode != 0)
			{
				throw new ConverterException(string.Format(StringPool.GetString(744464457), new object[] { process.ExitCode, error, output, startInfo.FileName, startInfo.Arguments, failedLine }));
			}
		}
		return startInfo.Arguments;
	}

	private static string WriteTextFile(string fileName, string content, string folder)
	{
		// Encoding.UTF8.GetBytes writes no byte order mark, and an existing file is overwritten.
		byte[] bytes = Encoding.UTF8.GetBytes(content + StringPool.GetString(744466261));
		string path = Path.Combine(folder, fileName);
		File.WriteAllBytes(path, bytes);
		return path;
	}

	private static string AppendLines(string fileName, List<string> lines, string folder)
	{
		string path = Path.Combine(folder, fileName);
		// FileMode.Append creates the file or adds to it, and each line ends with
		// Environment.NewLine.
		using (FileStream stream = new FileStream(path, FileMode.Append))
		{
			foreach (string line in lines)
			{
				byte[] bytes = Encoding.UTF8.GetBytes(line + Environment.NewLine);
				stream.Write(bytes, 0, bytes.Length);
			}
		}
		return path;
	}

	public List<string> Export(bool reset)
	{
		List<string> lines = CollectRecords(reset);
		DateTime now = DateTime.Now;
		DateTime localTime = now.ToLocalTime();
		// The output file name comes from the local date, the short time with colons turned into
		// dots (e.g. "14:05" becomes "14.05"), and the title's file name without its extension.
		string outputPath = Path.Combine(GetOutputFolder(), string.Format(StringPool.GetString(744464635), new object[] { localTime.Year, localTime.Month, localTime.Day, localTime.ToShortTimeString().Replace(':', '.'), Path.GetFileNameWithoutExtension(GetSettings().Title) }));
		string sourcePath = WriteTextFile(StringPool.GetString(744464670), Path.ChangeExtension(GetSettings().Title, StringPool.GetString(744387971)), GetSettings().Subtitle);
		string recordsPath = AppendLines(StringPool.GetString(744464656), lines, GetSettings().Subtitle);
		string targetPath = WriteTextFile(StringPool.GetString(744464643), outputPath, GetSettings().Subtitle);
		try
		{
			// The records path must stay at index 1, because RunConverter reads the line-number
			// file and the failing line from it.
			RunConverter(new string[] { StringPool.GetString(744464692), recordsPath, sourcePath, targetPath });
		}
		finally
		{
			// The working folder is deleted even when the converter throws, so any later call that
			// writes files on this instance finds no folder.
			Directory.Delete(GetSettings().Subtitle, true);
			exported = true;
		}
		return lines;
	}

	private bool IsNewMetadataKey(KeyValuePair<string, string> pair)
	{
		return !metadata.ContainsKey(pair.Key);
	}

	/// <summary>
	/// Square maps to 2, Round to 1, and Butt and any other kind to 0.
	/// </summary>
	internal static int MapCapType(PolygonShape.ShapeKind kind)
	{
		switch (kind)
		{
			case PolygonShape.ShapeKind.Square:
				return 2;
			case PolygonShape.ShapeKind.Butt:
				return 0;
			case PolygonShape.ShapeKind.Round:
				return 1;
			default:
				return 0;
		}
	}
}
