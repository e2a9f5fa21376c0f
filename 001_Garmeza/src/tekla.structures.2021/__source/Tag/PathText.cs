using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

internal sealed class PathText : FormElement
{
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

	[Payload(2)]
	public PathText.OutlineData Layout;

	[Payload(2)]
	public PathText.PathSet Paths;

	public PathText.AlignmentMode Alignment = AlignmentMode.Left;

	public string Text;

	public bool Reversed;

	public List<int> CharIndices;

	private static Regex HexEscapePattern = new Regex(ResourceStrings.LookupString(-337312573), RegexOptions.Compiled);

	public bool Mirrored;

	public bool Closed;

	public bool UsesCharIndices;

	public bool Outlined;

	public float Scale2;

	public float Shear;

	public float Skew;

	public float LengthOverride;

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

		public PathSet(List<List<Vector2D>> paths, int pathOrder)
		{
			Paths = new List<List<Vector2D>>();
			foreach (List<Vector2D> item in paths)
			{
				List<Vector2D> item2 = item;
				Paths.Add(new List<Vector2D>(item2));
			}
			PathOrder = pathOrder;
		}
	}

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

	public override void CalculateLayout(BoundingBox2 bounds)
	{
		double num = ((LengthOverride != 0f) ? LengthOverride : ((double)(Size * Text.Length) * 0.6));
		Vector2D start = new Vector2D(0.0 - num, 0.0 - Size * 0.1);
		if (Alignment == AlignmentMode.Left)
		{
			start.X = 0.0;
		}
		else if (Alignment == AlignmentMode.Center)
		{
			start.X *= 0.5;
		}
		start.Rotate(Rotation);
		Vector2D extent = new Vector2D(num, Size);
		extent.Rotate(Rotation);
		bounds.Include(Position + start);
		bounds.Include(Position + start + extent);
	}

	public override bool IsValid()
	{
		return false;
	}

	public static PathText FromRecord(string[] fields, string line, string label, bool extended)
	{
		int num = line.IndexOf(ResourceStrings.LookupString(-337315907)) + 1;
		int num2 = ((int.Parse(fields[5]) != 0) ? 1 : 0) - 1;
		bool flag = false;
		bool outlined = false;
		List<int> list = new List<int>();
		float scale = 1f;
		float shear = 0f;
		float skew = 0f;
		string obj;
		if (extended)
		{
			outlined = Convert.ToBoolean(int.Parse(fields[11]));
			scale = float.Parse(fields[12], NumberFormats.Invariant);
			shear = float.Parse(fields[13], NumberFormats.Invariant);
			skew = float.Parse(fields[14], NumberFormats.Invariant);
			int num3 = int.Parse(fields[16]);
			flag = true;
			int num4 = 17;
			obj = DecodeEscapes(line.Substring(num), ResourceStrings.LookupString(-337311081));
			for (int i = num4; i < num3 + num4; i++)
			{
				list.Add(int.Parse(fields[i]));
			}
		}
		else
		{
			obj = NormalizeText(line.Substring(num), ResourceStrings.LookupString(-337311983));
		}
		return new PathText(new Vector2D(double.Parse(fields[1], NumberFormats.Invariant), double.Parse(fields[2], NumberFormats.Invariant)), float.Parse(fields[3], NumberFormats.Invariant), float.Parse(fields[4], NumberFormats.Invariant), (PathText.AlignmentMode)num2, int.Parse(fields[6]), obj, int.Parse(fields[7]), label, Convert.ToBoolean(int.Parse(fields[9])), Convert.ToBoolean(int.Parse(fields[10])), flag, outlined, scale, shear, skew, list);
	}

	public override XElement ToXml(bool includeOrder, int precision = 5)
	{
		string format = BuildIndent(precision);
		XName name = ResourceStrings.LookupString(-337311245);
		object[] obj = new object[16]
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
		obj[3] = new XAttribute(ResourceStrings.LookupString(-337311888), ((int)Alignment).ToString());
		obj[4] = new XAttribute(ResourceStrings.LookupString(-337311904), (Alignment == AlignmentMode.Center).ToString());
		obj[5] = new XAttribute(ResourceStrings.LookupString(-337311916), (Label == null) ? string.Empty : DrawingLoader.ReplacePattern(Label, ResourceStrings.LookupString(-337352864)));
		obj[6] = new XAttribute(ResourceStrings.LookupString(-337311925), Reversed.ToString());
		obj[7] = new XAttribute(ResourceStrings.LookupString(-337311810), Mirrored.ToString());
		obj[8] = new XAttribute(ResourceStrings.LookupString(-337311821), Closed.ToString());
		obj[9] = new XAttribute(ResourceStrings.LookupString(-337311061), Depth.ToString());
		obj[10] = ((Shear != 0f) ? new XAttribute(ResourceStrings.LookupString(-337311837), Shear.ToString(NumberFormats.Invariant)) : null);
		obj[11] = ((Skew != 0f) ? new XAttribute(ResourceStrings.LookupString(-337311849), Skew.ToString(NumberFormats.Invariant)) : null);
		obj[12] = ((Scale2 != 1f) ? new XAttribute(ResourceStrings.LookupString(-337311861), Scale2.ToString(NumberFormats.Invariant)) : null);
		obj[13] = ((!UsesCharIndices) ? null : new XAttribute(ResourceStrings.LookupString(-337311751), string.Join(ResourceStrings.LookupString(-337327200), CharIndices)));
		obj[14] = (includeOrder ? new XAttribute(ResourceStrings.LookupString(-337310663), Order.ToString()) : null);
		obj[15] = new XAttribute(ResourceStrings.LookupString(-337298813), DrawingLoader.ReplacePattern(Text, ResourceStrings.LookupString(-337367599)));
		XElement xElement = new XElement(name, obj);
		if (Paths != null)
		{
			XElement xElement2 = new XElement(ResourceStrings.LookupString(-337311762), new XAttribute(ResourceStrings.LookupString(-337311779), Paths.PathOrder));
			for (int i = 0; i < Paths.Paths.Count; i++)
			{
				xElement2.Add(new XElement(ResourceStrings.LookupString(-337311793), new XAttribute(ResourceStrings.LookupString(-337338190), JoinAssemblies(Paths.Paths[i], precision))));
			}
			xElement.Add(xElement2);
		}
		return xElement;
	}

	internal static PathText FromXml(XElement element, int order)
	{
		PathText.AlignmentMode alignment = AlignmentMode.Left;
		if (element.Attribute(ResourceStrings.LookupString(-337311888)) != null)
		{
			alignment = (PathText.AlignmentMode)int.Parse(element.Attribute(ResourceStrings.LookupString(-337311888)).Value);
		}
		else if (element.Attribute(ResourceStrings.LookupString(-337311904)) != null)
		{
			alignment = (bool.Parse(element.Attribute(ResourceStrings.LookupString(-337311904)).Value) ? AlignmentMode.Left : AlignmentMode.Center);
		}
		int result = 0;
		if (element.Attribute(ResourceStrings.LookupString(-337311061)) != null)
		{
			int.TryParse(element.Attribute(ResourceStrings.LookupString(-337311061)).Value, out result);
		}
		PathText pathText = new PathText(Vector2D.Parse(element.Attribute(ResourceStrings.LookupString(-337323574)).Value), float.Parse(element.Attribute(ResourceStrings.LookupString(-337311990)).Value, NumberFormats.Invariant), float.Parse(element.Attribute(ResourceStrings.LookupString(-337311876)).Value, NumberFormats.Invariant), alignment, result, element.Attribute(ResourceStrings.LookupString(-337298813)).Value, order, (element.Attribute(ResourceStrings.LookupString(-337311916)) == null) ? string.Empty : element.Attribute(ResourceStrings.LookupString(-337311916)).Value);
		XAttribute xAttribute = element.Attribute(ResourceStrings.LookupString(-337311925));
		if (xAttribute != null)
		{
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
			pathText.UsesCharIndices = true;
			pathText.CharIndices = new List<int>();
			string[] array = xAttribute.Value.Split(',');
			for (int i = 0; i < array.Length; i++)
			{
				pathText.CharIndices.Add(int.Parse(array[i]));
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
			float.TryParse(xAttribute.Value, NumberStyles.Any, NumberFormats.Invariant, out pathText.Scale2);
		}
		XElement xElement = element.Element(ResourceStrings.LookupString(-337311762));
		if (xElement != null)
		{
			int pathOrder = int.Parse(xElement.Attribute(ResourceStrings.LookupString(-337311779)).Value);
			List<List<Vector2D>> list = new List<List<Vector2D>>();
			foreach (XElement item in xElement.Elements(ResourceStrings.LookupString(-337311793)))
			{
				string[] array2 = item.Attribute(ResourceStrings.LookupString(-337338190)).Value.Split(new char[1] { ',' }, StringSplitOptions.RemoveEmptyEntries);
				list.Add(array2.Select(new Func<string, Vector2D>(Vector2D.Parse)).ToList());
			}
			pathText.Paths = new PathText.PathSet(list, pathOrder);
		}
		return pathText;
	}

	private static string StripTag(string text, string tag)
	{
		int num = text.IndexOf(ResourceStrings.LookupString(-337368036) + tag);
		if (num >= 0)
		{
			int num2 = text.IndexOf(ResourceStrings.LookupString(-337320316), num);
			if (num2 >= 0)
			{
				return text.Substring(0, num) + text.Substring(num2 + 1);
			}
		}
		return text;
	}

	public static string DecodeEscapes(string text, string marker)
	{
		if (!text.Contains(ResourceStrings.LookupString(-337368036) + marker))
		{
			return text;
		}
		text = text.Replace(marker, ResourceStrings.LookupString(-337337752));
		return HexEscapePattern.Replace(text, (Match match) => ((char)int.Parse(match.Groups[ResourceStrings.LookupString(-337368490)].Value, NumberStyles.HexNumber)).ToString());
	}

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

	public BoundingBox2 BuildGeometry(IBinaryReader reader, bool rotate, bool useEntryBounds, bool useFallback)
	{
		if (string.IsNullOrEmpty(Text) || reader == null)
		{
			return null;
		}
		BoundingBox2 bounds = new BoundingBox2();
		float num = Size * 1.15f;
		double num2 = 0.0;
		double num3 = 0.0;
		AngleMath transform = (rotate ? (AngleMath.CreateRotationZ(Rotation) * AngleMath.CreateScale(num, num, num)) : AngleMath.CreateScale(num, num, num));
		FontFace face = (FontFace)reader;
		List<uint> list = ((!UsesCharIndices) ? Text.Select((char c) => ResolveGlyph(face, c, useFallback)).ToList() : CharIndices.Select((int index) => (uint)index).ToList());
		if (Alignment != AlignmentMode.Left)
		{
			Vector2D advance = new Vector2D(0.0, 0.0);
			foreach (uint item in list)
			{
				advance += transform.TransformDirection(new Vector3D(Scale2 * reader.ReadDoubleAt(item), Shear * reader.ReadDoubleAt(item), 0.0)).XY;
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
		foreach (uint item2 in list)
		{
			transform = AngleMath.CreateTranslation(num2, num3, 0.0) * transform;
			num2 = Scale2 * reader.ReadDoubleAt(item2);
			num3 = Shear * reader.ReadDoubleAt(item2);
			List<List<Vector2D>> list2 = reader.ReadGroups(item2);
			bool flag = false;
			for (int i = 0; i < list2.Count; i++)
			{
				for (int j = 0; j < list2[i].Count; j++)
				{
					list2[i][j] = new Vector2D(list2[i][j].X * Scale2 + list2[i][j].Y * Skew, list2[i][j].Y + list2[i][j].X * Scale2 * Shear);
					flag = true;
				}
			}
			BoundingBox2 glyphBounds = (useEntryBounds ? reader.ReadEntry(item2) : new BoundingBox2());
			if (!flag && !useEntryBounds)
			{
				glyphBounds.Include(reader.ReadEntry(item2).Min);
			}
			foreach (List<Vector2D> item3 in list2)
			{
				foreach (Vector2D item4 in item3)
				{
					glyphBounds.Include(item4);
				}
			}
			IncludeTransformed(transform, glyphBounds, bounds);
		}
		return bounds;
	}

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
		List<Vector2D> list = layout.GetCorners();
		list.Add(list[0]);
		int num = PolygonMath.ClassifyPolygons(list, boundary, mode);
		if (num == 1)
		{
			Paths = null;
			return new List<PathText> { this };
		}
		if (num == -1)
		{
			return new List<PathText>();
		}
		List<PathText> list2 = new List<PathText>();
		float num2 = Size * 1.15f;
		Vector2D offset = new Vector2D(0.0, 0.0);
		AngleMath transform = AngleMath.CreateRotationZ(Rotation) * AngleMath.CreateScale(num2, num2, num2);
		AngleMath advanceTransform = AngleMath.CreateRotationZ(Rotation) * AngleMath.CreateScale(num2, num2, num2);
		bool flag = false;
		List<uint> list3 = ((!UsesCharIndices) ? Text.Select((char c) => face.GetCharIndex(c)).ToList() : CharIndices.Select((int index) => (uint)index).ToList());
		if (Alignment != AlignmentMode.Left)
		{
			Vector2D advance = new Vector2D(0.0, 0.0);
			foreach (uint item in list3)
			{
				advance += advanceTransform.TransformDirection(new Vector3D(Scale2 * reader.ReadDoubleAt(item), Shear * reader.ReadDoubleAt(item), 0.0)).XY;
			}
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
		double num3 = 0.0;
		double num4 = 0.0;
		for (int k = 0; k < list3.Count; k++)
		{
			transform = AngleMath.CreateTranslation(num3, num4, 0.0) * transform;
			num3 = Scale2 * reader.ReadDoubleAt(list3[k]);
			num4 = Shear * reader.ReadDoubleAt(list3[k]);
			List<List<Vector2D>> list4 = reader.ReadGroups(list3[k]);
			for (int l = 0; l < list4.Count; l++)
			{
				for (int m = 0; m < list4[l].Count; m++)
				{
					list4[l][m] = new Vector2D(list4[l][m].X * Scale2 + list4[l][m].Y * Skew, list4[l][m].Y + list4[l][m].X * Scale2 * Shear);
					list4[l][m] = Position + transform.TransformDirection(new Vector3D(list4[l][m].X, list4[l][m].Y, 0.0)).XY;
				}
			}
			bool flag2 = false;
			bool flag3 = false;
			bool flag4 = false;
			foreach (List<Vector2D> item2 in list4)
			{
				int num5 = PolygonMath.ClassifyPolygons(item2, boundary, mode);
				if (num5 == -1)
				{
					flag3 = true;
				}
				else if (num5 == 1)
				{
					flag4 = true;
				}
				if (num5 == 0 || (flag4 && flag3))
				{
					flag2 = true;
					break;
				}
			}
			if (!flag2 && flag3 && !flag4)
			{
				offset += advanceTransform.TransformDirection(new Vector3D(num3, num4, 0.0)).XY;
				continue;
			}
			if (!flag2)
			{
				if (flag || list2.Count <= 0)
				{
					list2.Add(new PathText(Position + offset, Rotation, Size, Alignment, Depth, string.Empty, Order, Label, Reversed, Mirrored, UsesCharIndices, Outlined, Scale2, Shear, Skew, new List<int>())
					{
						Closed = Closed
					});
				}
				flag = false;
				list2[list2.Count - 1].Text = list2[list2.Count - 1].Text + Text[k];
				if (CharIndices != null && CharIndices.Count > 0)
				{
					list2[list2.Count - 1].CharIndices.Add((int)list3[k]);
				}
				list2[list2.Count - 1].Paths = null;
				offset += advanceTransform.TransformDirection(new Vector3D(num3, num4, 0.0)).XY;
				continue;
			}
			flag = true;
			PathText piece = new PathText(Position + offset, Rotation, Size, Alignment, Depth, string.Empty, Order, Label, Reversed, Mirrored, UsesCharIndices, Outlined, Scale2, Shear, Skew, new List<int>())
			{
				Closed = Closed
			};
			list2.Add(piece);
			list2[list2.Count - 1].Text = list2[list2.Count - 1].Text + Text[k];
			if (CharIndices != null && CharIndices.Count > 0)
			{
				list2[list2.Count - 1].CharIndices.Add((int)list3[k]);
			}
			PatternMapper glyphMapper = new PatternMapper(list4);
			PatternMapper boundaryMapper = new PatternMapper(boundary);
			List<List<Vector2D>> list5 = boundaryMapper.Intersect(glyphMapper, mode, false, flags).ToPaths();
			AngleMath inverse = AngleMath.Invert(transform);
			for (int n = 0; n < list5.Count; n++)
			{
				for (int num6 = 0; num6 < list5[n].Count; num6++)
				{
					list5[n][num6] = inverse.TransformDirection(new Vector3D(list5[n][num6].X - Position.X, list5[n][num6].Y - Position.Y, 0.0)).XY;
					double num7 = Scale2 - Scale2 * Shear * Skew;
					double num8 = (list5[n][num6].X - list5[n][num6].Y * Skew) / num7;
					double num9 = list5[n][num6].Y - num8 * Scale2 * Shear;
					list5[n][num6] = new Vector2D(num8, num9);
				}
			}
			string text = ((list5.Count > 0) ? Base64Encoder.GetKey(FormatPathData(list5)) : ResourceStrings.LookupString(-337312082));
			piece.Layout = new OutlineData(list5, text);
			piece.Paths = Paths;
			offset += advanceTransform.TransformDirection(new Vector3D(num3, num4, 0.0)).XY;
		}
		return list2;
	}

	public static string FormatPathData(List<List<Vector2D>> outlines)
	{
		StringBuilder stringBuilder = new StringBuilder();
		foreach (List<Vector2D> item in outlines)
		{
			foreach (Vector2D item2 in item)
			{
				stringBuilder.Append(item2.X.ToString(ResourceStrings.LookupString(-337312100), CultureInfo.InvariantCulture));
				stringBuilder.Append(ResourceStrings.LookupString(-337327200));
				stringBuilder.Append(item2.Y.ToString(ResourceStrings.LookupString(-337312100), CultureInfo.InvariantCulture));
				stringBuilder.Append(ResourceStrings.LookupString(-337320316));
			}
			stringBuilder.Append(ResourceStrings.LookupString(-337300863));
		}
		return Base64Encoder.GetKey(stringBuilder.ToString());
	}

	private uint ResolveGlyph(FontFace face, char character, bool useFallback)
	{
		uint num = face.GetCharIndex(character);
		if (!useFallback)
		{
			return num;
		}
		if (num == 0 && !face.ignoreKerning)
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
				num = face.GetCharIndex(character);
				if (num != 0)
				{
					break;
				}
			}
			if (num == 0)
			{
				face.ignoreKerning = true;
			}
		}
		return num;
	}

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
