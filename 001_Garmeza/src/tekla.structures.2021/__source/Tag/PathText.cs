/*
 * Represents a text item placed by position, rotation, size and alignment, with optional glyph
 * stretch, shear and skew. It is read from delimited text records or from XML and written back to
 * XML. Translation, scaling and rotation move the item together with any stored glyph paths.
 * BuildGeometry lays out glyph outlines from a font reader to find the text's bounds.
 * SplitAtBoundary uses those bounds, then classifies each glyph against boundary polygons to keep,
 * drop or clip the text, returning new pieces. SplitAtBoundary also changes this instance's
 * Position and Alignment when the alignment is not Left.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

internal sealed class PathText : FormElement
{
	/// <summary>
	/// The integer value of each mode is what ToString and ToXml write and what FromXml casts back.
	/// FromRecord only ever produces Left (-1) or Center (0).
	/// </summary>
	public enum AlignmentMode
	{
		Left = -1,
		Center = 0,
		Right = 1
	}

	public string Label;

	public Vector2D Position;

	public float Rotation;

	public float Size;

	/// <summary>
	/// Set only by SplitAtBoundary on pieces whose glyph was clipped, holding the clipped outlines
	/// in unrotated glyph units.
	/// </summary>
	[Payload(2)]
	public PathText.OutlineData Layout;

	/// <summary>
	/// Null means no stored paths. When present, AddAssembly, SetScale and ScaleAssembly change
	/// every point in place along with Position.
	/// </summary>
	[Payload(2)]
	public PathText.PathSet Paths;

	public PathText.AlignmentMode Alignment = AlignmentMode.Left;

	public string Text;

	public bool Reversed;

	/// <summary>
	/// Glyph indices used instead of mapping each character of Text through the font when
	/// UsesCharIndices is set.
	/// </summary>
	public List<int> CharIndices;

	/// <summary>
	/// Built once for the type and used only by DecodeEscapes, whose replacement reads one named
	/// group of each match as a hexadecimal character code.
	/// </summary>
	private static Regex HexEscapePattern = new Regex(ResourceStrings.LookupString(-337312573), RegexOptions.Compiled);

	public bool Mirrored;

	public bool Closed;

	public bool UsesCharIndices;

	public bool Outlined;

	/// <summary>
	/// Horizontal glyph stretch, where 1 means none. It multiplies each glyph's advance and the X
	/// of its outline points.
	/// </summary>
	public float Scale2;

	/// <summary>
	/// Turns part of each horizontal advance into vertical movement, and adds X * Scale2 * Shear to
	/// the Y of every outline point.
	/// </summary>
	public float Shear;

	/// <summary>
	/// Adds Y * Skew to the X of every outline point. It does not change the advance.
	/// </summary>
	public float Skew;

	/// <summary>
	/// When nonzero, replaces the width estimate in CalculateLayout.
	/// </summary>
	public float LengthOverride;

	/// <summary>
	/// Pairs clipped outlines with their encoded string form, as built in SplitAtBoundary.
	/// </summary>
	public sealed class OutlineData
	{
		public List<List<Vector2D>> Outlines;

		public string PathData;

		public OutlineData(List<List<Vector2D>> outlines, string pathData)
		{
			Outlines = outlines;
			PathData = pathData;
		}
	}

	public sealed class PathSet
	{
		public List<List<Vector2D>> Paths;

		public int PathOrder;

		/// <summary>
		/// Copies each inner list into a new outer list, so later in-place point changes from
		/// AddAssembly and the others do not reach the caller's lists.
		/// </summary>
		public PathSet(List<List<Vector2D>> paths, int pathOrder)
		{
			Paths = new List<List<Vector2D>>();
			foreach (List<Vector2D> item in paths)
			{
				List<Vector2D> path = item;
				Paths.Add(new List<Vector2D>(path));
			}
			PathOrder = pathOrder;
		}
	}

	/// <summary>
	/// Closed, LengthOverride, Paths and Layout keep their defaults here. Callers such as
	/// SplitAtBoundary set Closed through an object initializer.
	/// </summary>
	public PathText(Vector2D position, float rotation, float size, PathText.AlignmentMode alignment, int depth, string text, int order, string label = null, bool reversed = false, bool mirrored = false, bool usesCharIndices = false, bool outlined = false, float scale = 1f, float shear = 0f, float skew = 0f, List<int> charIndices = null)
	{
		Label = label;
		Position = position;
		Rotation = rotation;
		Text = text;
		Size = size;
		Alignment = alignment;
		Depth = depth;
		Order = order;
		Reversed = reversed;
		Mirrored = mirrored;
		UsesCharIndices = usesCharIndices;
		CharIndices = charIndices;
		Outlined = outlined;
		Scale2 = scale;
		Shear = shear;
		Skew = skew;
	}

	/// <summary>
	/// Numbers are formatted with the current culture here, unlike ToXml, which uses the invariant
	/// format for rotation and size.
	/// </summary>
	public override string ToString()
	{
		return string.Concat(new string[12]
		{
			ResourceStrings.LookupString(-337311971),
			Position.X.ToString(),
			ResourceStrings.LookupString(-337367599),
			Position.Y.ToString(),
			ResourceStrings.LookupString(-337367599),
			Rotation.ToString(),
			ResourceStrings.LookupString(-337367599),
			Size.ToString(),
			ResourceStrings.LookupString(-337367599),
			((int)Alignment).ToString(),
			ResourceStrings.LookupString(-337367599),
			Text
		});
	}

	/// <summary>
	/// Moves the anchor and every stored path point by the same offset, so the paths stay aligned
	/// with the text.
	/// </summary>
	public override void AddAssembly(Vector2D offset)
	{
		Position += offset;
		if (Paths == null)
		{
			return;
		}
		foreach (List<Vector2D> path in Paths.Paths)
		{
			for (int i = 0; i < path.Count; i++)
			{
				path[i] += offset;
			}
		}
	}

	/// <summary>
	/// Scales Position about the origin and multiplies Size, while Rotation and Scale2 stay
	/// unchanged. Stored path points are scaled the same way.
	/// </summary>
	public override void SetScale(double factor)
	{
		Position *= factor;
		Size *= (float)factor;
		if (Paths == null)
		{
			return;
		}
		foreach (List<Vector2D> path in Paths.Paths)
		{
			for (int j = 0; j < path.Count; j++)
			{
				path[j] *= factor;
			}
		}
	}

	/// <summary>
	/// Despite its name, this rotates rather than scales. Position and every path point turn around
	/// center, and Rotation grows by the same angle so the text stays aligned with its new
	/// direction.
	/// </summary>
	public override void ScaleAssembly(double angle, Vector2D center)
	{
		Position = Position.RotatedAround(angle, center);
		Rotation += (float)angle;
		if (Paths == null)
		{
			return;
		}
		foreach (List<Vector2D> path in Paths.Paths)
		{
			for (int j = 0; j < path.Count; j++)
			{
				path[j] = path[j].RotatedAround(angle, center);
			}
		}
	}

	public override void CollectItems(ref List<Vector2D> points, ref List<int> indices, BoundingBox2 bounds)
	{
	}

	/// <summary>
	/// Estimates a box without a font, with a width of 0.6 * Size per character. For example, Size
	/// 10 and Text "abc" give a width of 18 and a start of (-18, -1). Left alignment moves the
	/// start to (0, -1) and Center to (-9, -1), while Right keeps (-18, -1). The start and the (18,
	/// 10) extent are then rotated, and the two diagonal corners are added to bounds.
	/// </summary>
	public override void CalculateLayout(BoundingBox2 bounds)
	{
		double width = ((LengthOverride != 0f) ? LengthOverride : ((double)(Size * Text.Length) * 0.6));
		Vector2D start = new Vector2D(0.0 - width, 0.0 - Size * 0.1);
		if (Alignment == AlignmentMode.Left)
		{
			start.X = 0.0;
		}
		else if (Alignment == AlignmentMode.Center)
		{
			start.X *= 0.5;
		}
		start.Rotate(Rotation);
		Vector2D extent = new Vector2D(width, Size);
		extent.Rotate(Rotation);
		bounds.Include(Position + start);
		bounds.Include(Position + start + extent);
	}

	public override bool IsValid()
	{
		return false;
	}

	/// <summary>
	/// fields holds the record already split, and line is the raw record. The text begins one
	/// character past the first match of the marker string; if there is no match, IndexOf gives -1
	/// and the whole line is used. Fields 1–2 give the position, 3 rotation, 4 size, 5 alignment, 6
	/// depth, 7 order, 9 reversed and 10 mirrored. Integer fields are parsed with the current
	/// culture, while the floating fields use the invariant format.
	/// </summary>
	public static PathText FromRecord(string[] fields, string line, string label, bool extended)
	{
		int textStart = line.IndexOf(ResourceStrings.LookupString(-337315907)) + 1;
		// A zero in field 5 gives -1 (Left), and any other value gives 0 (Center).
		int alignmentValue = ((int.Parse(fields[5]) != 0) ? 1 : 0) - 1;
		bool usesCharIndices = false;
		bool outlined = false;
		List<int> charIndices = new List<int>();
		float scale = 1f;
		float shear = 0f;
		float skew = 0f;
		string decodedText;
		// Extended records add outlined (11), scale (12), shear (13), skew (14), a glyph-index
		// count (16) and that many indices from field 17 on. For example, a count of 3 reads
		// fields 17, 18 and 19.
		if (extended)
		{
			// Convert.ToBoolean turns any nonzero integer into true.
			outlined = Convert.ToBoolean(int.Parse(fields[11]));
			scale = float.Parse(fields[12], NumberFormats.Invariant);
			shear = float.Parse(fields[13], NumberFormats.Invariant);
			skew = float.Parse(fields[14], NumberFormats.Invariant);
			int charIndexCount = int.Parse(fields[16]);
			usesCharIndices = true;
			int firstCharIndexField = 17;
			decodedText = DecodeEscapes(line.Substring(textStart), ResourceStrings.LookupString(-337311081));
			for (int i = firstCharIndexField; i < charIndexCount + firstCharIndexField; i++)
			{
				charIndices.Add(int.Parse(fields[i]));
			}
		}
		else
		{
			// Plain records go through the full clean-up, while extended ones only get escape
			// decoding. In both cases charIndices stays an empty list unless the extended loop
			// fills it.
			decodedText = NormalizeText(line.Substring(textStart), ResourceStrings.LookupString(-337311983));
		}
		return new PathText(new Vector2D(double.Parse(fields[1], NumberFormats.Invariant), double.Parse(fields[2], NumberFormats.Invariant)), float.Parse(fields[3], NumberFormats.Invariant), float.Parse(fields[4], NumberFormats.Invariant), (PathText.AlignmentMode)alignmentValue, int.Parse(fields[6]), decodedText, int.Parse(fields[7]), label, Convert.ToBoolean(int.Parse(fields[9])), Convert.ToBoolean(int.Parse(fields[10])), usesCharIndices, outlined, scale, shear, skew, charIndices);
	}

	/// <summary>
	/// Builds a fixed array of 16 slots. Slots left null are skipped by the XElement constructor,
	/// so optional attributes are simply left out.
	/// </summary>
	public override XElement ToXml(bool includeOrder, int precision = 5)
	{
		string format = BuildIndent(precision);
		XName name = ResourceStrings.LookupString(-337311245);
		object[] attributes = new object[16]
		{
			new XAttribute(ResourceStrings.LookupString(-337323574), Position.ToString3(format)),
			new XAttribute(ResourceStrings.LookupString(-337311990), Rotation.ToString(NumberFormats.Invariant)),
			new XAttribute(ResourceStrings.LookupString(-337311876), Size.ToString(NumberFormats.Invariant)),
			null,
			null,
			null,
			null,
			null,
			null,
			null,
			null,
			null,
			null,
			null,
			null,
			null
		};
		attributes[3] = new XAttribute(ResourceStrings.LookupString(-337311888), ((int)Alignment).ToString());
		// A Center flag is written next to the numeric alignment; FromXml reads it only when the
		// numeric attribute is missing.
		attributes[4] = new XAttribute(ResourceStrings.LookupString(-337311904), (Alignment == AlignmentMode.Center).ToString());
		attributes[5] = new XAttribute(ResourceStrings.LookupString(-337311916), (Label == null) ? string.Empty : DrawingLoader.ReplacePattern(Label, ResourceStrings.LookupString(-337352864)));
		attributes[6] = new XAttribute(ResourceStrings.LookupString(-337311925), Reversed.ToString());
		attributes[7] = new XAttribute(ResourceStrings.LookupString(-337311810), Mirrored.ToString());
		attributes[8] = new XAttribute(ResourceStrings.LookupString(-337311821), Closed.ToString());
		attributes[9] = new XAttribute(ResourceStrings.LookupString(-337311061), Depth.ToString());
		// Shear and skew are written only when nonzero, and scale only when it differs from 1,
		// matching the defaults FromXml falls back to.
		attributes[10] = ((Shear != 0f) ? new XAttribute(ResourceStrings.LookupString(-337311837), Shear.ToString(NumberFormats.Invariant)) : null);
		attributes[11] = ((Skew != 0f) ? new XAttribute(ResourceStrings.LookupString(-337311849), Skew.ToString(NumberFormats.Invariant)) : null);
		attributes[12] = ((Scale2 != 1f) ? new XAttribute(ResourceStrings.LookupString(-337311861), Scale2.ToString(NumberFormats.Invariant)) : null);
		attributes[13] = ((!UsesCharIndices) ? null : new XAttribute(ResourceStrings.LookupString(-337311751), string.Join(ResourceStrings.LookupString(-337327200), CharIndices)));
		// Order is optional in the output because FromXml takes the order from its caller rather
		// than from the element.
		attributes[14] = (includeOrder ? new XAttribute(ResourceStrings.LookupString(-337310663), Order.ToString()) : null);
		attributes[15] = new XAttribute(ResourceStrings.LookupString(-337298813), DrawingLoader.ReplacePattern(Text, ResourceStrings.LookupString(-337367599)));
		XElement xElement = new XElement(name, attributes);
		// Each stored path becomes one child element under a container that carries PathOrder.
		if (Paths != null)
		{
			XElement pathsElement = new XElement(ResourceStrings.LookupString(-337311762), new XAttribute(ResourceStrings.LookupString(-337311779), Paths.PathOrder));
			for (int i = 0; i < Paths.Paths.Count; i++)
			{
				pathsElement.Add(new XElement(ResourceStrings.LookupString(-337311793), new XAttribute(ResourceStrings.LookupString(-337338190), JoinAssemblies(Paths.Paths[i], precision))));
			}
			xElement.Add(pathsElement);
		}
		return xElement;
	}

	/// <summary>
	/// Position, rotation, size and text attributes are read without null checks, so each must be
	/// present. The order comes from the caller.
	/// </summary>
	internal static PathText FromXml(XElement element, int order)
	{
		PathText.AlignmentMode alignment = AlignmentMode.Left;
		// The numeric alignment takes priority; the boolean attribute is consulted only when it is
		// absent, and Left is the default.
		if (element.Attribute(ResourceStrings.LookupString(-337311888)) != null)
		{
			alignment = (PathText.AlignmentMode)int.Parse(element.Attribute(ResourceStrings.LookupString(-337311888)).Value);
		}
		else if (element.Attribute(ResourceStrings.LookupString(-337311904)) != null)
		{
			alignment = (bool.Parse(element.Attribute(ResourceStrings.LookupString(-337311904)).Value) ? AlignmentMode.Left : AlignmentMode.Center);
		}
		int depth = 0;
		if (element.Attribute(ResourceStrings.LookupString(-337311061)) != null)
		{
			// A depth that does not parse leaves depth at 0, because TryParse writes 0 on failure.
			int.TryParse(element.Attribute(ResourceStrings.LookupString(-337311061)).Value, out depth);
		}
		PathText pathText = new PathText(Vector2D.Parse(element.Attribute(ResourceStrings.LookupString(-337323574)).Value), float.Parse(element.Attribute(ResourceStrings.LookupString(-337311990)).Value, NumberFormats.Invariant), float.Parse(element.Attribute(ResourceStrings.LookupString(-337311876)).Value, NumberFormats.Invariant), alignment, depth, element.Attribute(ResourceStrings.LookupString(-337298813)).Value, order, (element.Attribute(ResourceStrings.LookupString(-337311916)) == null) ? string.Empty : element.Attribute(ResourceStrings.LookupString(-337311916)).Value);
		XAttribute xAttribute = element.Attribute(ResourceStrings.LookupString(-337311925));
		if (xAttribute != null)
		{
			// TryParse writes straight into the field and sets false when the value does not
			// parse.
			bool.TryParse(xAttribute.Value, out pathText.Reversed);
		}
		xAttribute = element.Attribute(ResourceStrings.LookupString(-337311810));
		if (xAttribute != null)
		{
			bool.TryParse(xAttribute.Value, out pathText.Mirrored);
		}
		xAttribute = element.Attribute(ResourceStrings.LookupString(-337311821));
		if (xAttribute != null)
		{
			bool.TryParse(xAttribute.Value, out pathText.Closed);
		}
		xAttribute = element.Attribute(ResourceStrings.LookupString(-337311751));
		if (xAttribute != null)
		{
			// Any char-index attribute switches the item to glyph-index mode, replacing the list
			// given by the constructor.
			pathText.UsesCharIndices = true;
			pathText.CharIndices = new List<int>();
			string[] charIndexTexts = xAttribute.Value.Split(',');
			for (int i = 0; i < charIndexTexts.Length; i++)
			{
				pathText.CharIndices.Add(int.Parse(charIndexTexts[i]));
			}
		}
		xAttribute = element.Attribute(ResourceStrings.LookupString(-337311837));
		if (xAttribute != null)
		{
			float.TryParse(xAttribute.Value, NumberStyles.Any, NumberFormats.Invariant, out pathText.Shear);
		}
		xAttribute = element.Attribute(ResourceStrings.LookupString(-337311849));
		if (xAttribute != null)
		{
			float.TryParse(xAttribute.Value, NumberStyles.Any, NumberFormats.Invariant, out pathText.Skew);
		}
		xAttribute = element.Attribute(ResourceStrings.LookupString(-337311861));
		if (xAttribute != null)
		{
			// Scale2 stays 1 from the constructor when the attribute is absent, but a value that
			// fails to parse sets it to 0.
			float.TryParse(xAttribute.Value, NumberStyles.Any, NumberFormats.Invariant, out pathText.Scale2);
		}
		XElement xElement = element.Element(ResourceStrings.LookupString(-337311762));
		if (xElement != null)
		{
			// When the paths container exists, its PathOrder attribute is required.
			int pathOrder = int.Parse(xElement.Attribute(ResourceStrings.LookupString(-337311779)).Value);
			List<List<Vector2D>> readPaths = new List<List<Vector2D>>();
			foreach (XElement pathElement in xElement.Elements(ResourceStrings.LookupString(-337311793)))
			{
				// Each non-empty comma-separated token is given to Vector2D.Parse as one point.
				string[] pointTexts = pathElement.Attribute(ResourceStrings.LookupString(-337338190)).Value.Split(new char[1] { ',' }, StringSplitOptions.RemoveEmptyEntries);
				readPaths.Add(pointTexts.Select(new Func<string, Vector2D>(Vector2D.Parse)).ToList());
			}
			pathText.Paths = new PathText.PathSet(readPaths, pathOrder);
		}
		return pathText;
	}

	/// <summary>
	/// Removes only the first span that starts with the opening string plus tag and ends at the
	/// next closing string, both ends included. If either end is not found, the text is returned
	/// unchanged.
	/// </summary>
	private static string StripTag(string text, string tag)
	{
		int tagStart = text.IndexOf(ResourceStrings.LookupString(-337368036) + tag);
		if (tagStart >= 0)
		{
			int tagEnd = text.IndexOf(ResourceStrings.LookupString(-337320316), tagStart);
			if (tagEnd >= 0)
			{
				return text.Substring(0, tagStart) + text.Substring(tagEnd + 1);
			}
		}
		return text;
	}

	/// <summary>
	/// Returns the text untouched unless the opening string followed by marker occurs. Otherwise
	/// every marker is replaced, and each regex match becomes the character with the matched
	/// hexadecimal code; for example, "41" parses to 65, which is 'A'. Codes above 0xFFFF are
	/// truncated by the char cast.
	/// </summary>
	public static string DecodeEscapes(string text, string marker)
	{
		if (!text.Contains(ResourceStrings.LookupString(-337368036) + marker))
		{
			return text;
		}
		text = text.Replace(marker, ResourceStrings.LookupString(-337337752));
		return HexEscapePattern.Replace(text, (Match match) => ((char)int.Parse(match.Groups[ResourceStrings.LookupString(-337368490)].Value, NumberStyles.HexNumber)).ToString());
	}

	/// <summary>
	/// Applies fixed replacements and removals first, then strips the first occurrence of eight
	/// tags, and finally decodes escapes. Stripping therefore sees the already replaced text, and
	/// escape decoding runs last on what remains.
	/// </summary>
	public static string NormalizeText(string text, string marker)
	{
		text = text.Replace(ResourceStrings.LookupString(-337312194), ResourceStrings.LookupString(-337312208));
		text = text.Replace(ResourceStrings.LookupString(-337312216), ResourceStrings.LookupString(-337312228));
		text = text.Replace(ResourceStrings.LookupString(-337312236), string.Empty).Replace(ResourceStrings.LookupString(-337312244), string.Empty);
		text = text.Replace(ResourceStrings.LookupString(-337312252), string.Empty);
		text = text.Replace(ResourceStrings.LookupString(-337312132), string.Empty);
		text = text.Replace(ResourceStrings.LookupString(-337312140), string.Empty);
		text = text.Replace(ResourceStrings.LookupString(-337312145), ResourceStrings.LookupString(-337312163));
		text = StripTag(text, ResourceStrings.LookupString(-337335706));
		text = StripTag(text, ResourceStrings.LookupString(-337312170));
		text = StripTag(text, ResourceStrings.LookupString(-337312178));
		text = StripTag(text, ResourceStrings.LookupString(-337312186));
		text = StripTag(text, ResourceStrings.LookupString(-337312066));
		text = StripTag(text, ResourceStrings.LookupString(-337323574));
		text = StripTag(text, ResourceStrings.LookupString(-337312074));
		text = StripTag(text, ResourceStrings.LookupString(-337366968));
		return DecodeEscapes(text, marker);
	}

	/// <summary>
	/// Returns null for empty text or a null reader. The reader must be a FontFace, or the explicit
	/// cast throws. The font is scaled by Size * 1.15, so Size 10 gives 11.5. Rotation is included
	/// in the transform only when rotate is set. The returned box is in the same space as Position.
	/// </summary>
	public BoundingBox2 BuildGeometry(IBinaryReader reader, bool rotate, bool useEntryBounds, bool useFallback)
	{
		if (string.IsNullOrEmpty(Text) || reader == null)
		{
			return null;
		}
		BoundingBox2 bounds = new BoundingBox2();
		float fontScale = Size * 1.15f;
		double advanceX = 0.0;
		double advanceY = 0.0;
		AngleMath transform = (rotate ? (AngleMath.CreateRotationZ(Rotation) * AngleMath.CreateScale(fontScale, fontScale, fontScale)) : AngleMath.CreateScale(fontScale, fontScale, fontScale));
		FontFace face = (FontFace)reader;
		// With useFallback, characters missing from the current charmap are looked up in other
		// charmaps by ResolveGlyph.
		List<uint> glyphIndices = ((!UsesCharIndices) ? Text.Select((char c) => ResolveGlyph(face, c, useFallback)).ToList() : CharIndices.Select((int index) => (uint)index).ToList());
		// For Center or Right, the transformed advances of all glyphs are summed first. The
		// transform is then shifted back by half or all of that total.
		if (Alignment != AlignmentMode.Left)
		{
			Vector2D advance = new Vector2D(0.0, 0.0);
			foreach (uint glyphIndex in glyphIndices)
			{
				advance += transform.TransformDirection(new Vector3D(Scale2 * reader.ReadDoubleAt(glyphIndex), Shear * reader.ReadDoubleAt(glyphIndex), 0.0)).XY;
			}
			if (Alignment == AlignmentMode.Center)
			{
				transform *= AngleMath.CreateTranslation((0.0 - advance.X) * 0.5, (0.0 - advance.Y) * 0.5, 0.0);
			}
			else if (Alignment == AlignmentMode.Right)
			{
				transform *= AngleMath.CreateTranslation(0.0 - advance.X, 0.0 - advance.Y, 0.0);
			}
		}
		foreach (uint glyphIndex in glyphIndices)
		{
			// The translation uses the previous glyph's advance, so the first glyph gets no shift
			// and each later glyph lands after the one before.
			transform = AngleMath.CreateTranslation(advanceX, advanceY, 0.0) * transform;
			advanceX = Scale2 * reader.ReadDoubleAt(glyphIndex);
			advanceY = Shear * reader.ReadDoubleAt(glyphIndex);
			List<List<Vector2D>> outlines = reader.ReadGroups(glyphIndex);
			bool hasPoints = false;
			for (int i = 0; i < outlines.Count; i++)
			{
				for (int j = 0; j < outlines[i].Count; j++)
				{
					// Applies stretch, skew and shear in glyph space. For example, point (1, 2)
					// with Scale2 1, Skew 0.5 and Shear 0 becomes (2, 2). The outlines from
					// ReadGroups are overwritten in place.
					outlines[i][j] = new Vector2D(outlines[i][j].X * Scale2 + outlines[i][j].Y * Skew, outlines[i][j].Y + outlines[i][j].X * Scale2 * Shear);
					hasPoints = true;
				}
			}
			// With useEntryBounds, the font's stored box is merged with the outline points.
			// Otherwise only points count, and a glyph with no points still adds its entry Min so
			// it takes up a place.
			BoundingBox2 glyphBounds = (useEntryBounds ? reader.ReadEntry(glyphIndex) : new BoundingBox2());
			if (!hasPoints && !useEntryBounds)
			{
				glyphBounds.Include(reader.ReadEntry(glyphIndex).Min);
			}
			foreach (List<Vector2D> outline in outlines)
			{
				foreach (Vector2D point in outline)
				{
					glyphBounds.Include(point);
				}
			}
			IncludeTransformed(transform, glyphBounds, bounds);
		}
		return bounds;
	}

	/// <summary>
	/// Returns this unchanged, with Paths cleared, when there is no text or font. The layout box
	/// from BuildGeometry with rotation is computed once and reused through SetLayout.
	/// </summary>
	public List<PathText> SplitAtBoundary(IBinaryReader reader, List<List<Vector2D>> boundary, int mode, int flags)
	{
		FontFace face = (FontFace)reader;
		if (string.IsNullOrEmpty(Text) || face == null)
		{
			Paths = null;
			return new List<PathText> { this };
		}
		if (layout == null)
		{
			BoundingBox2 bounds = BuildGeometry(reader, rotate: true, useEntryBounds: false, useFallback: false);
			SetLayout(bounds);
		}
		List<Vector2D> corners = layout.GetCorners();
		// Closes the corner ring by repeating the first corner before classifying it.
		corners.Add(corners[0]);
		int classification = PolygonMath.ClassifyPolygons(corners, boundary, mode);
		// A result of 1 keeps the whole text as one item, -1 discards it, and any other value
		// sends it to the per-glyph split below.
		if (classification == 1)
		{
			Paths = null;
			return new List<PathText> { this };
		}
		if (classification == -1)
		{
			return new List<PathText>();
		}
		List<PathText> pieces = new List<PathText>();
		float fontScale = Size * 1.15f;
		Vector2D offset = new Vector2D(0.0, 0.0);
		AngleMath transform = AngleMath.CreateRotationZ(Rotation) * AngleMath.CreateScale(fontScale, fontScale, fontScale);
		AngleMath advanceTransform = AngleMath.CreateRotationZ(Rotation) * AngleMath.CreateScale(fontScale, fontScale, fontScale);
		bool lastWasClipped = false;
		// Characters map through the current charmap only; unlike BuildGeometry, no fallback
		// search is made.
		List<uint> glyphIndices = ((!UsesCharIndices) ? Text.Select((char c) => face.GetCharIndex(c)).ToList() : CharIndices.Select((int index) => (uint)index).ToList());
		if (Alignment != AlignmentMode.Left)
		{
			Vector2D advance = new Vector2D(0.0, 0.0);
			foreach (uint glyphIndex in glyphIndices)
			{
				advance += advanceTransform.TransformDirection(new Vector3D(Scale2 * reader.ReadDoubleAt(glyphIndex), Shear * reader.ReadDoubleAt(glyphIndex), 0.0)).XY;
			}
			// Turns Center or Right into Left by moving Position back by half or all of the summed
			// advance. For example, a total of (20, 0) at Center moves Position by (-10, 0). This
			// changes this instance as well.
			if (Alignment == AlignmentMode.Center)
			{
				Position -= advance / 2.0;
				Alignment = AlignmentMode.Left;
			}
			else if (Alignment == AlignmentMode.Right)
			{
				Position -= advance;
				Alignment = AlignmentMode.Left;
			}
		}
		double advanceX = 0.0;
		double advanceY = 0.0;
		for (int k = 0; k < glyphIndices.Count; k++)
		{
			transform = AngleMath.CreateTranslation(advanceX, advanceY, 0.0) * transform;
			advanceX = Scale2 * reader.ReadDoubleAt(glyphIndices[k]);
			advanceY = Shear * reader.ReadDoubleAt(glyphIndices[k]);
			List<List<Vector2D>> outlines = reader.ReadGroups(glyphIndices[k]);
			for (int l = 0; l < outlines.Count; l++)
			{
				for (int m = 0; m < outlines[l].Count; m++)
				{
					outlines[l][m] = new Vector2D(outlines[l][m].X * Scale2 + outlines[l][m].Y * Skew, outlines[l][m].Y + outlines[l][m].X * Scale2 * Shear);
					// Each outline point is put into the same space as the boundary, so the two
					// can be classified and clipped together.
					outlines[l][m] = Position + transform.TransformDirection(new Vector3D(outlines[l][m].X, outlines[l][m].Y, 0.0)).XY;
				}
			}
			bool crossesBoundary = false;
			bool hasOutside = false;
			bool hasInside = false;
			foreach (List<Vector2D> outline in outlines)
			{
				int outlineClass = PolygonMath.ClassifyPolygons(outline, boundary, mode);
				if (outlineClass == -1)
				{
					hasOutside = true;
				}
				else if (outlineClass == 1)
				{
					hasInside = true;
				}
				// Classification stops at the first outline on the boundary (0), or as soon as
				// outlines on both sides have been seen.
				if (outlineClass == 0 || (hasInside && hasOutside))
				{
					crossesBoundary = true;
					break;
				}
			}
			// A glyph that is fully outside is dropped, but its advance is still added so later
			// pieces keep their places.
			if (!crossesBoundary && hasOutside && !hasInside)
			{
				offset += advanceTransform.TransformDirection(new Vector3D(advanceX, advanceY, 0.0)).XY;
				continue;
			}
			// Glyphs that are fully inside, and glyphs with no outlines, join the current run. A
			// new piece starts only after a clipped glyph or at the very beginning.
			if (!crossesBoundary)
			{
				if (lastWasClipped || pieces.Count <= 0)
				{
					pieces.Add(new PathText(Position + offset, Rotation, Size, Alignment, Depth, string.Empty, Order, Label, Reversed, Mirrored, UsesCharIndices, Outlined, Scale2, Shear, Skew, new List<int>())
					{
						Closed = Closed
					});
				}
				lastWasClipped = false;
				pieces[pieces.Count - 1].Text = pieces[pieces.Count - 1].Text + Text[k];
				// Glyph indices are copied only when the source had some, so pieces stay in the
				// same index mode as their source.
				if (CharIndices != null && CharIndices.Count > 0)
				{
					pieces[pieces.Count - 1].CharIndices.Add((int)glyphIndices[k]);
				}
				pieces[pieces.Count - 1].Paths = null;
				offset += advanceTransform.TransformDirection(new Vector3D(advanceX, advanceY, 0.0)).XY;
				continue;
			}
			// A glyph that crosses the boundary always gets a piece of its own. That piece holds
			// the clipped outline, and the next inside glyph starts a new run.
			lastWasClipped = true;
			PathText piece = new PathText(Position + offset, Rotation, Size, Alignment, Depth, string.Empty, Order, Label, Reversed, Mirrored, UsesCharIndices, Outlined, Scale2, Shear, Skew, new List<int>())
			{
				Closed = Closed
			};
			pieces.Add(piece);
			pieces[pieces.Count - 1].Text = pieces[pieces.Count - 1].Text + Text[k];
			if (CharIndices != null && CharIndices.Count > 0)
			{
				pieces[pieces.Count - 1].CharIndices.Add((int)glyphIndices[k]);
			}
			PatternMapper glyphMapper = new PatternMapper(outlines);
			PatternMapper boundaryMapper = new PatternMapper(boundary);
			List<List<Vector2D>> clippedOutlines = boundaryMapper.Intersect(glyphMapper, mode, false, flags).ToPaths();
			AngleMath inverse = AngleMath.Invert(transform);
			for (int n = 0; n < clippedOutlines.Count; n++)
			{
				for (int pointIndex = 0; pointIndex < clippedOutlines[n].Count; pointIndex++)
				{
					// Undoes the placement by subtracting Position and applying the inverse
					// transform. It then undoes stretch, skew and shear: since x' = xS + yK and y'
					// = y + xSH, x = (x' - y'K) / (S - SHK) and y = y' - xSH. For example, (2, 2)
					// with S 1, K 0.5 and H 0 gives back (1, 2). This requires Scale2 to be
					// nonzero and Shear * Skew to differ from 1.
					clippedOutlines[n][pointIndex] = inverse.TransformDirection(new Vector3D(clippedOutlines[n][pointIndex].X - Position.X, clippedOutlines[n][pointIndex].Y - Position.Y, 0.0)).XY;
					double determinant = Scale2 - Scale2 * Shear * Skew;
					double unskewedX = (clippedOutlines[n][pointIndex].X - clippedOutlines[n][pointIndex].Y * Skew) / determinant;
					double unskewedY = clippedOutlines[n][pointIndex].Y - unskewedX * Scale2 * Shear;
					clippedOutlines[n][pointIndex] = new Vector2D(unskewedX, unskewedY);
				}
			}
			// Outlines that are clipped away entirely get a fixed placeholder string. Otherwise
			// the output of FormatPathData is passed through Base64Encoder.GetKey again.
			string pathData = ((clippedOutlines.Count > 0) ? Base64Encoder.GetKey(FormatPathData(clippedOutlines)) : ResourceStrings.LookupString(-337312082));
			piece.Layout = new OutlineData(clippedOutlines, pathData);
			// The piece shares this item's PathSet object rather than a copy, so in-place changes
			// through one piece reach the others.
			piece.Paths = Paths;
			// offset holds the sum of all earlier glyph advances, so each new piece starts at
			// Position plus that sum.
			offset += advanceTransform.TransformDirection(new Vector3D(advanceX, advanceY, 0.0)).XY;
		}
		return pieces;
	}

	/// <summary>
	/// Writes each point as X, a separator, Y and a point terminator, using a fixed number format
	/// and the invariant culture, and closes each outline with a further terminator. The whole
	/// string is then encoded with Base64Encoder.GetKey.
	/// </summary>
	public static string FormatPathData(List<List<Vector2D>> outlines)
	{
		StringBuilder stringBuilder = new StringBuilder();
		foreach (List<Vector2D> outline in outlines)
		{
			foreach (Vector2D point in outline)
			{
				stringBuilder.Append(point.X.ToString(ResourceStrings.LookupString(-337312100), CultureInfo.InvariantCulture));
				stringBuilder.Append(ResourceStrings.LookupString(-337327200));
				stringBuilder.Append(point.Y.ToString(ResourceStrings.LookupString(-337312100), CultureInfo.InvariantCulture));
				stringBuilder.Append(ResourceStrings.LookupString(-337320316));
			}
			stringBuilder.Append(ResourceStrings.LookupString(-337300863));
		}
		return Base64Encoder.GetKey(stringBuilder.ToString());
	}

	/// <summary>
	/// Index 0 is treated as a missing glyph. With fallback enabled, each charmap is tried in turn,
	/// failures to select one are ignored, and the search stops at the first nonzero index. The
	/// last charmap selected stays active for later lookups. If every charmap fails, the face's
	/// ignoreKerning flag is set, so later missing characters skip the search.
	/// </summary>
	private uint ResolveGlyph(FontFace face, char character, bool useFallback)
	{
		uint glyphIndex = face.GetCharIndex(character);
		if (!useFallback)
		{
			return glyphIndex;
		}
		if (glyphIndex == 0 && !face.ignoreKerning)
		{
			for (int i = 0; i < face.GetCharmapCount(); i++)
			{
				try
				{
					face.SelectCharmap(i);
				}
				catch (Exception)
				{
				}
				glyphIndex = face.GetCharIndex(character);
				if (glyphIndex != 0)
				{
					break;
				}
			}
			if (glyphIndex == 0)
			{
				face.ignoreKerning = true;
			}
		}
		return glyphIndex;
	}

	/// <summary>
	/// All four corners are transformed, because after rotation any corner can be the extreme one.
	/// Each corner is then offset by Position before being added to target.
	/// </summary>
	private void IncludeTransformed(AngleMath transform, BoundingBox2 source, BoundingBox2 target)
	{
		Vector3D corner = transform.TransformDirection(new Vector3D(source.Min.X, source.Min.Y, 0.0));
		target.Include(corner.X + Position.X, corner.Y + Position.Y);
		corner = transform.TransformDirection(new Vector3D(source.Max.X, source.Max.Y, 0.0));
		target.Include(corner.X + Position.X, corner.Y + Position.Y);
		corner = transform.TransformDirection(new Vector3D(source.Min.X, source.Max.Y, 0.0));
		target.Include(corner.X + Position.X, corner.Y + Position.Y);
		corner = transform.TransformDirection(new Vector3D(source.Max.X, source.Min.Y, 0.0));
		target.Include(corner.X + Position.X, corner.Y + Position.Y);
	}
}
