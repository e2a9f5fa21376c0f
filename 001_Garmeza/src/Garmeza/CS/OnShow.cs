/*
 * Holds a set of helper types for plugin document bindings, text cleanup, message boxes, import
 * settings and cubic Bézier curves. PluginBinding pairs one plugin's data with each document in a
 * list, keyed by the document's position. TextSanitizer finds and strips line breaks, their XML
 * character-reference forms and whitespace, and escapes XML. MessageBoxHelper2 shows a WPF message
 * box on the dispatcher thread and hands the result back. BezierCurve keeps four control points it
 * can move, scale, rotate, bound, sample into line segments and read or write as XML or a
 * semicolon-separated string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Threading;
using System.Xml.Linq;
using Calbedex.Plugins.Core.Shared.Models;

/// <summary>
/// Ties one plugin to a list of documents; the match list is built once in the constructor and is
/// not rebuilt when inputs change.
/// </summary>
internal sealed class PluginBinding
{
	private readonly string guid;

	private readonly Plugin_AbstractData data;

	/// <summary>
	/// One match per input document, in input order, each tagged with its zero-based index as a
	/// string ("0", "1", ...).
	/// </summary>
	public IReadOnlyList<PluginMatch> Entries;

	public bool IsEnabled;

	public PluginBinding(Plugin_AbstractData plugin, List<DocumentInfo> elementFromInstaceGuidList)
	{
		data = plugin;
		guid = plugin.Guid;
		Entries = BuildEntries(elementFromInstaceGuidList);
	}

	private List<PluginMatch> BuildEntries(List<DocumentInfo> elementFromInstaceGuidList)
	{
		// Uses the Select overload that passes the element index, so CreateMatch receives both the
		// document and its position.
		return elementFromInstaceGuidList.Select(CreateMatch).ToList();
	}

	public string GetGuid()
	{
		return guid;
	}

	public Plugin_AbstractData GetData()
	{
		return data;
	}

	private PluginMatch CreateMatch(DocumentInfo q, int i)
	{
		return new PluginMatch(GetData(), q, i.ToString());
	}
}
internal sealed class TextSanitizer
{
	/// <summary>
	/// Every key maps to an empty string, so Sanitize either deletes a key or, when a suffix is
	/// given, puts that suffix in its place. The entity forms are matched case-sensitively, which
	/// is why lowercase, uppercase and zero-padded spellings are listed separately.
	/// </summary>
	private static readonly KeyValuePair<string, string>[] replacements = new KeyValuePair<string, string>[10]
	{
		new KeyValuePair<string, string>("\r", ""),
		new KeyValuePair<string, string>("\n", ""),
		new KeyValuePair<string, string>("&#xD;", ""),
		new KeyValuePair<string, string>("&#xA;", ""),
		new KeyValuePair<string, string>("&#13;", ""),
		new KeyValuePair<string, string>("&#10;", ""),
		new KeyValuePair<string, string>("&#xd;", ""),
		new KeyValuePair<string, string>("&#xa;", ""),
		new KeyValuePair<string, string>("&#x0d;", ""),
		new KeyValuePair<string, string>("&#x0a;", "")
	};

	/// <summary>
	/// A value passes only if it contains none of the keys above and no whitespace at all,
	/// including spaces and tabs.
	/// </summary>
	public static bool IsSafe(string value)
	{
		KeyValuePair<string, string>[] pairs = replacements;
		for (int i = 0; i < pairs.Length; i++)
		{
			KeyValuePair<string, string> keyValuePair = pairs[i];
			if (value.Contains(keyValuePair.Key))
			{
				return false;
			}
		}
		return !Regex.IsMatch(value, "\\s");
	}

	/// <summary>
	/// Replaces each key in array order, then removes any whitespace that is left. For example
	/// "a&amp;#xA;b" with suffix "_" gives "a_b", and with a null suffix gives "ab". Whitespace
	/// inside the suffix is also removed by the final step.
	/// </summary>
	public static string Sanitize(string value, string suffix)
	{
		if (value == null)
		{
			return value;
		}
		KeyValuePair<string, string>[] pairs = replacements;
		for (int i = 0; i < pairs.Length; i++)
		{
			KeyValuePair<string, string> keyValuePair = pairs[i];
			string replacement = keyValuePair.Value;
			if (suffix != null && replacement == "")
			{
				replacement = suffix;
			}
			value = value.Replace(keyValuePair.Key, replacement);
		}
		return Regex.Replace(value, "\\s", "");
	}

	public static string GetDefaultName()
	{
		return " ";
	}

	/// <summary>
	/// Replaces the XML special characters &lt;, &gt;, &amp;, " and ' with their entity forms.
	/// </summary>
	public static string EscapeXml(string msg)
	{
		return SecurityElement.Escape(msg);
	}
}

/// <summary>
/// Shows a message box from any thread and returns the user's choice, owned by the main window when
/// one exists.
/// </summary>
internal sealed class MessageBoxHelper2
{
	public static MessageBoxResult ShowMessage(string text, string caption, MessageBoxButton buttons, MessageBoxImage image)
	{
		MessageBoxResult result = MessageBoxResult.None;
		if (caption == null)
		{
			caption = "";
		}
		// Without a WPF application there is no dispatcher or main window, so the box is shown
		// unowned.
		if (Application.Current == null)
		{
			return MessageBox.Show(text, caption, buttons, image);
		}
		if (Application.Current.Dispatcher.CheckAccess())
		{
			if (Application.Current.MainWindow == null)
			{
				return MessageBox.Show(text, caption, buttons, image);
			}
			return MessageBox.Show(Application.Current.MainWindow, text, caption, buttons, image);
		}
		// Invoke is synchronous, so result is set before the return below runs; called from a
		// background thread, this blocks until the user closes the box.
		Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
		{
			if (Application.Current.MainWindow == null)
			{
				result = MessageBox.Show(text, caption, buttons, image);
			}
			else
			{
				result = MessageBox.Show(Application.Current.MainWindow, text, caption, buttons, image);
			}
		});
		return result;
	}
}
/// <summary>
/// Plain settings holder. Both metadata lists start empty, while Files stays null until a caller
/// assigns it.
/// </summary>
internal sealed class ModelImportInfo : ListingBase
{
	private bool statusRequired;

	private List<ColumnDescriptor> drawingMetadata = new List<ColumnDescriptor>();

	private List<ColumnDescriptor> modelMetadata = new List<ColumnDescriptor>();

	private List<DrawingPackageInfo> files;

	public bool StatusRequired
	{
		get
		{
			return statusRequired;
		}
		set
		{
			statusRequired = value;
		}
	}

	public List<ColumnDescriptor> DrawingMetadata
	{
		get
		{
			return drawingMetadata;
		}
		set
		{
			drawingMetadata = value;
		}
	}

	public List<ColumnDescriptor> ModelMetadata
	{
		get
		{
			return modelMetadata;
		}
		set
		{
			modelMetadata = value;
		}
	}

	public List<DrawingPackageInfo> Files
	{
		get
		{
			return files;
		}
		set
		{
			files = value;
		}
	}
}
/// <summary>
/// Cubic Bézier segment. Depth and Order come from FormElement and are carried through XML and
/// string round-trips; Weight is scaled with the points but not rotated or translated.
/// </summary>
internal sealed class BezierCurve : FormElement
{
	public Vector2D[] Controls = new Vector2D[4];

	public double Weight;

	public BezierCurve(Vector2D point1, Vector2D pointOnArc, Vector2D pointOnArc2, Vector2D point3, int i, int num_div, double length)
	{
		Controls[0] = point1;
		Controls[1] = pointOnArc;
		Controls[2] = pointOnArc2;
		Controls[3] = point3;
		Depth = i;
		Order = num_div;
		Weight = length;
	}

	/// <summary>
	/// Bernstein form of the cubic: (1-t)³P0 + 3(1-t)²tP1 + 3(1-t)t²P2 + t³P3. t=0 gives P0 and t=1
	/// gives P3.
	/// </summary>
	protected Vector2D EvaluateBezier(double a)
	{
		return Controls[0] * (1.0 - a) * (1.0 - a) * (1.0 - a) + Controls[1] * 3.0 * (1.0 - a) * (1.0 - a) * a + Controls[2] * 3.0 * (1.0 - a) * a * a + Controls[3] * a * a * a;
	}

	public override void AddAssembly(Vector2D p)
	{
		for (int i = 0; i < 4; i++)
		{
			Controls[i] += p;
		}
	}

	public override void SetScale(double m)
	{
		for (int i = 0; i < 4; i++)
		{
			Controls[i] *= m;
		}
		Weight *= m;
	}

	/// <summary>
	/// Despite the name, this rotates every control point by angle around axis. A Bézier curve
	/// stays the same shape under rotation of its control points.
	/// </summary>
	public override void ScaleAssembly(double angle, Vector2D axis)
	{
		for (int i = 0; i < 4; i++)
		{
			Controls[i] = Controls[i].RotatedAround(angle, axis);
		}
	}

	public override bool IsValid()
	{
		return false;
	}

	/// <summary>
	/// Returns the real roots of a·t² + b·t + c. It first divides all three coefficients by a
	/// magnitude picked from them and zeroes any result below 1e-10, so tiny coefficients are
	/// treated as exactly zero. For example, a=2, b=4, c=1 scales by 1 and gives a discriminant of
	/// 8 and roots of about -0.293 and -1.707.
	/// </summary>
	private List<double> SolveQuadratic(double a, double b, double c)
	{
		double scale = Math.Abs(a);
		if (scale == 0.0 || Math.Abs(b) < scale)
		{
			scale = Math.Abs(b);
		}
		if (scale == 0.0 || Math.Abs(c) < scale)
		{
			scale = Math.Abs(c);
		}
		// All coefficients are negligible, so no roots are returned.
		if (scale < 1E-15)
		{
			return new List<double>();
		}
		a /= scale;
		if (Math.Abs(a) < 1E-10)
		{
			a = 0.0;
		}
		b /= scale;
		if (Math.Abs(b) < 1E-10)
		{
			b = 0.0;
		}
		c /= scale;
		if (Math.Abs(c) < 1E-10)
		{
			c = 0.0;
		}
		List<double> roots = new List<double>();
		// Degenerates to the linear case b·t + c = 0. With b also zero there is no root.
		if (a == 0.0)
		{
			if (b == 0.0)
			{
				return roots;
			}
			roots.Add(0.0 - c / b);
			return roots;
		}
		double discriminant = b * b - 4.0 * a * c;
		// A near-zero discriminant is treated as a single double root, so only one value is added.
		if (Math.Abs(discriminant) < 1E-10)
		{
			discriminant = 0.0;
		}
		if (discriminant < 0.0)
		{
			return roots;
		}
		roots.Add((0.0 - b + Math.Sqrt(discriminant)) / (2.0 * a));
		if (discriminant > 0.0)
		{
			roots.Add((0.0 - b - Math.Sqrt(discriminant)) / (2.0 * a));
		}
		return roots;
	}

	/// <summary>
	/// The box must hold the whole curve, not just its end points. The code therefore adds both end
	/// points and every interior t in (0,1) where dx/dt or dy/dt is zero.
	/// </summary>
	public override void CalculateLayout(BoundingBox2 box)
	{
		box.Include(EvaluateBezier(0.0));
		box.Include(EvaluateBezier(1.0));
		// These are the derivative's coefficients: 3(-P0+3P1-3P2+P3), 6(P0-2P1+P2) and 3(P1-P0).
		// They are solved per axis below.
		Vector2D quadraticCoeff = Controls[0] * -3.0 + Controls[1] * 9.0 - Controls[2] * 9.0 + Controls[3] * 3.0;
		Vector2D linearCoeff = Controls[0] * 6.0 - Controls[1] * 12.0 + Controls[2] * 6.0;
		Vector2D constantCoeff = Controls[1] * 3.0 - Controls[0] * 3.0;
		foreach (double root in SolveQuadratic(quadraticCoeff.X, linearCoeff.X, constantCoeff.X))
		{
			if (root > 0.0 && root < 1.0)
			{
				box.Include(EvaluateBezier(root));
			}
		}
		foreach (double root in SolveQuadratic(quadraticCoeff.Y, linearCoeff.Y, constantCoeff.Y))
		{
			if (root > 0.0 && root < 1.0)
			{
				box.Include(EvaluateBezier(root));
			}
		}
	}

	/// <summary>
	/// The flag decides whether Order is written as "num_div". A null attribute is skipped by
	/// XElement, so the attribute is simply left out.
	/// </summary>
	public override XElement ToXml(bool num_div, int decimal_places = 5)
	{
		string format = FormElement.BuildIndent(decimal_places);
		return new XElement("Data", new XAttribute("P1", Controls[0].ToString3(format)), new XAttribute("P2", Controls[1].ToString3(format)), new XAttribute("P3", Controls[2].ToString3(format)), new XAttribute("P4", Controls[3].ToString3(format)), new XAttribute("i", Depth.ToString()), new XAttribute("Length", Weight), num_div ? new XAttribute("num_div", Order.ToString()) : null);
	}

	/// <summary>
	/// Approximates the curve with straight segments at step 0.02, which gives 50 segments. Each
	/// adds two vertices and tags both with Depth. The half-step margin in the loop test keeps
	/// floating-point drift from adding a 51st segment.
	/// </summary>
	public override void CollectItems(ref List<Vector2D> verts, ref List<int> faces, BoundingBox2 box)
	{
		double step = 0.02;
		for (double t = 0.0; t < 1.0 - step / 2.0; t += step)
		{
			verts.Add(EvaluateBezier(t));
			verts.Add(EvaluateBezier(t + step));
			faces.Add(Depth);
			faces.Add(Depth);
		}
	}

	/// <summary>
	/// A missing or unparseable "i" gives a depth of 0. P1 to P4 and Length are required, and
	/// Length is read with invariant culture.
	/// </summary>
	internal static BezierCurve FromXElement(XElement d, int num_div)
	{
		int depth = 0;
		if (d.Attribute("i") != null)
		{
			int.TryParse(d.Attribute("i").Value, out depth);
		}
		return new BezierCurve(Vector2D.Parse(d.Attribute("P1").Value), Vector2D.Parse(d.Attribute("P2").Value), Vector2D.Parse(d.Attribute("P3").Value), Vector2D.Parse(d.Attribute("P4").Value), depth, num_div, double.Parse(d.Attribute("Length").Value, NumberFormatInfo.InvariantInfo));
	}

	/// <summary>
	/// Index 0 is not read. Indexes 1 to 8 are the x,y pairs of the four control points, then 9 is
	/// depth, 10 is Order and 11 is Weight. Doubles use invariant culture, while the ints use the
	/// current culture.
	/// </summary>
	public static BezierCurve FromStrings(string[] str)
	{
		int i = int.Parse(str[9]);
		int num_div = int.Parse(str[10]);
		double length = double.Parse(str[11], NumberFormatInfo.InvariantInfo);
		Vector2D startPoint = new Vector2D(double.Parse(str[1], NumberFormatInfo.InvariantInfo), double.Parse(str[2], NumberFormatInfo.InvariantInfo));
		Vector2D pointOnArc = new Vector2D(double.Parse(str[3], NumberFormatInfo.InvariantInfo), double.Parse(str[4], NumberFormatInfo.InvariantInfo));
		Vector2D pointOnArc2 = new Vector2D(double.Parse(str[5], NumberFormatInfo.InvariantInfo), double.Parse(str[6], NumberFormatInfo.InvariantInfo));
		Vector2D endPoint = new Vector2D(double.Parse(str[7], NumberFormatInfo.InvariantInfo), double.Parse(str[8], NumberFormatInfo.InvariantInfo));
		return new BezierCurve(startPoint, pointOnArc, pointOnArc2, endPoint, i, num_div, length);
	}

	/// <summary>
	/// Writes each sampled segment as "C;x1;y1;x2;y2;", so the result has 50 such groups. The
	/// numbers are formatted with the current culture.
	/// </summary>
	public override string ToString()
	{
		List<Vector2D> verts = new List<Vector2D>();
		List<int> faces = new List<int>();
		CollectItems(ref verts, ref faces, null);
		StringBuilder stringBuilder = new StringBuilder();
		for (int i = 0; i < verts.Count; i += 2)
		{
			stringBuilder.Append("C;" + verts[i].X + ";" + verts[i].Y + ";" + verts[i + 1].X + ";" + verts[i + 1].Y + ";");
		}
		return stringBuilder.ToString();
	}
}
