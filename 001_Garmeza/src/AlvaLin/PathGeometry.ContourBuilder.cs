using System;
using System.Collections.Generic;
using System.Globalization;

internal sealed partial class PathGeometry
{
	// The constructor of a DWFx/XPS <Path>: its Data in the path mini-language (F0/F1, M L H V C Q S A Z, absolute and
	// relative) read into polylines (curves and arcs flattened), put through the transform, then cut by the clip of the
	// transform (a rectangle: Bounds, any other outline: Paths).
	public sealed partial class ContourBuilder
	{
		public byte[] ImageData
		{
			get;
			set;
		}

		public bool? EvenOdd
		{
			get;
			set;
		}

		public ContourBuilder(int? strokeColor, int? fillColor, double? strokeWidth, bool? evenOdd, byte[] imageData, string pathData, Transform transform)
			: base(0)
		{
			// AppendItems reads the two colours crosswise: FillColor gives the outline edges and the first colour of the
			// Contour (its Depth, the line colour), StrokeColor the triangles and the second (EndDepth, the fill colour).
			FillColor = strokeColor;
			StrokeColor = fillColor;
			StrokeWidth = strokeWidth;
			EvenOdd = evenOdd;
			ImageData = imageData;
			Holes = new List<Vector2D>();
			Paths = ParsePathData(pathData ?? string.Empty);
			if (transform == null)
			{
				return;
			}
			foreach (List<Vector2D> path in Paths)
			{
				for (int i = 0; i < path.Count; i++)
				{
					path[i] = transform.Apply(path[i]);
				}
			}
			if (transform.Bounds != null)
			{
				List<List<Vector2D>> clipped = new List<List<Vector2D>>();
				SegmentFilter filter = new SegmentFilter { Bounds = transform.Bounds };
				foreach (List<Vector2D> path in Paths)
				{
					if (StrokeColor.HasValue)
					{
						if (filter.AnyPointMatches(path))
						{
							clipped.Add(path);
						}
						continue;
					}
					List<Vector2D> segments = ClipPathToBounds(path, transform.Bounds);
					for (int i = 0; i + 1 < segments.Count; i += 2)
					{
						clipped.Add(new List<Vector2D> { segments[i], segments[i + 1] });
					}
				}
				Paths = clipped;
			}
			else if (transform.Paths != null && transform.Paths.Count > 0 && StrokeColor.HasValue)
			{
				Paths = SimplifyPaths(Paths, transform.Paths);
			}
		}

		private List<List<Vector2D>> ParsePathData(string data)
		{
			List<List<Vector2D>> paths = new List<List<Vector2D>>();
			List<string> tokens = Tokenize(data);
			List<Vector2D> current = null;
			Vector2D position = new Vector2D(0.0, 0.0);
			Vector2D start = position;
			Vector2D lastControl = position;
			char command = 'M';
			char previous = ' ';
			int index = 0;
			while (index < tokens.Count)
			{
				if (char.IsLetter(tokens[index][0]))
				{
					command = tokens[index][0];
					index++;
					if (command == 'F' || command == 'f')
					{
						EvenOdd = index < tokens.Count && tokens[index] == "0";
						index++;
						continue;
					}
					if (command == 'Z' || command == 'z')
					{
						Closed = true;
						position = start;
						current = null;
						previous = command;
						continue;
					}
				}
				else if (command == 'Z' || command == 'z' || command == 'F' || command == 'f')
				{
					index++;
					continue;
				}
				bool relative = char.IsLower(command);
				Vector2D origin = relative ? position : new Vector2D(0.0, 0.0);
				char upper = char.ToUpperInvariant(command);
				if (upper == 'M')
				{
					position = origin + ReadPoint(tokens, ref index);
					start = position;
					current = new List<Vector2D> { position };
					paths.Add(current);
					command = relative ? 'l' : 'L';
					previous = 'M';
					continue;
				}
				if (current == null)
				{
					current = new List<Vector2D> { position };
					paths.Add(current);
				}
				switch (upper)
				{
					case 'L':
						position = origin + ReadPoint(tokens, ref index);
						current.Add(position);
						break;
					case 'H':
						position = new Vector2D((relative ? position.X : 0.0) + ReadNumber(tokens, ref index), position.Y);
						current.Add(position);
						break;
					case 'V':
						position = new Vector2D(position.X, (relative ? position.Y : 0.0) + ReadNumber(tokens, ref index));
						current.Add(position);
						break;
					case 'C':
					case 'S':
					{
						Vector2D first = (upper == 'C') ? origin + ReadPoint(tokens, ref index)
							: ((previous == 'C' || previous == 'S') ? position * 2.0 - lastControl : position);
						Vector2D second = origin + ReadPoint(tokens, ref index);
						Vector2D end = origin + ReadPoint(tokens, ref index);
						AddCubic(current, position, first, second, end);
						lastControl = second;
						position = end;
						break;
					}
					case 'Q':
					{
						Vector2D control = origin + ReadPoint(tokens, ref index);
						Vector2D end = origin + ReadPoint(tokens, ref index);
						AddCubic(current, position, position + (control - position) * (2.0 / 3.0), end + (control - end) * (2.0 / 3.0), end);
						position = end;
						break;
					}
					case 'A':
					{
						Vector2D radii = ReadPoint(tokens, ref index);
						double rotation = ReadNumber(tokens, ref index) * Math.PI / 180.0;
						bool largeArc = ReadNumber(tokens, ref index) != 0.0;
						bool sweep = ReadNumber(tokens, ref index) != 0.0;
						Vector2D end = origin + ReadPoint(tokens, ref index);
						if (radii.X == 0.0 || radii.Y == 0.0)
						{
							current.Add(end);
						}
						else
						{
							new ArcBuilder(position, new Vector2D(Math.Abs(radii.X), Math.Abs(radii.Y)), rotation, largeArc, sweep, end - position, 0).AppendArcPoints(current, true);
							current[current.Count - 1] = end;
						}
						position = end;
						break;
					}
					default:
						index++;
						break;
				}
				previous = upper;
			}
			paths.RemoveAll(path => path.Count < 2);
			return paths;
		}

		private static void AddCubic(List<Vector2D> points, Vector2D p0, Vector2D p1, Vector2D p2, Vector2D p3)
		{
			const int steps = 12;
			for (int i = 1; i <= steps; i++)
			{
				double t = (double)i / steps;
				double u = 1.0 - t;
				points.Add(p0 * (u * u * u) + p1 * (3.0 * u * u * t) + p2 * (3.0 * u * t * t) + p3 * (t * t * t));
			}
		}

		private static Vector2D ReadPoint(List<string> tokens, ref int index)
		{
			double x = ReadNumber(tokens, ref index);
			return new Vector2D(x, ReadNumber(tokens, ref index));
		}

		private static double ReadNumber(List<string> tokens, ref int index)
		{
			if (index >= tokens.Count || char.IsLetter(tokens[index][0]))
			{
				throw new FormatException("Path data ends before the numbers of its command.");
			}
			return double.Parse(tokens[index++], NumberStyles.Float, CultureInfo.InvariantCulture);
		}

		// Commands are single letters (the e of an exponent belongs to its number); numbers are parted by blanks,
		// commas, a sign that does not follow an exponent, or a second decimal point.
		private static List<string> Tokenize(string data)
		{
			List<string> tokens = new List<string>();
			int i = 0;
			while (i < data.Length)
			{
				char c = data[i];
				if (char.IsWhiteSpace(c) || c == ',')
				{
					i++;
					continue;
				}
				if (char.IsLetter(c) && c != 'e' && c != 'E')
				{
					tokens.Add(c.ToString());
					i++;
					continue;
				}
				int begin = i;
				bool dot = false;
				if (c == '+' || c == '-')
				{
					i++;
				}
				while (i < data.Length)
				{
					char d = data[i];
					if (char.IsDigit(d))
					{
						i++;
					}
					else if (d == '.' && !dot)
					{
						dot = true;
						i++;
					}
					else if ((d == 'e' || d == 'E') && i + 1 < data.Length)
					{
						i += (data[i + 1] == '+' || data[i + 1] == '-') ? 2 : 1;
					}
					else
					{
						break;
					}
				}
				if (i == begin)
				{
					i++;
					continue;
				}
				tokens.Add(data.Substring(begin, i - begin));
			}
			return tokens;
		}
	}
}
