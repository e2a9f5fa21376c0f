/*
 * Static helpers for Tekla model and drawing work: a base-point list that ends with a zero-offset
 * default, view lookup by id, reading a visibility value from a properties XML string, keyed MD5
 * hashing, text composition, window-handle lookup and reflection reads of drawing properties. The
 * string, double and int hash overloads turn their input into bytes and pass it to the byte-array
 * overload. A null prefix makes them return the plain text form instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Linq;
using System.Xml;
using Tekla.Structures.Dialog;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;

public static partial class BasePointHelper
{
	/// <summary>
	/// GetDefaultBasePoint and GetBasePoints return this one shared instance, so any change to its
	/// fields is seen by every caller.
	/// </summary>
	public static readonly BasePoint DefaultBasePoint =
		new BasePoint(ResourceStrings.LookupString(-337324967))
		{
			EastWest = 0.0,
			Elevation = 0.0,
			AngleToNorth = 0.0,
			NorthSouth = 0.0
		};

	public static BasePoint GetDefaultBasePoint()
	{
		return DefaultBasePoint;
	}

	public static View FindViewById(Tekla.Structures.Model.Model model, int? viewId)
	{
		if (!viewId.HasValue)
			return null;

		return GetAllViews(model).FirstOrDefault(x => x.Identifier.ID == viewId);
	}

	public static string ExtractXmlAttribute(string properties)
	{
		try
		{
			// With a null resolver, the document resolves no external resources while loading.
			var doc = new XmlDocument { XmlResolver = null };
			doc.LoadXml(properties);
			var list = doc.GetElementsByTagName("PROPERTIES");
			var attributes = list.Item(0)?.Attributes;
			// Missing PROPERTIES elements, missing visibility attributes and malformed XML all
			// throw here; the exception is swallowed and the fallback below runs.
			return attributes!.GetNamedItem("visibility").Value;
		}
		catch (Exception)
		{
			// ignored
		}

		// Fallback: "abc&lt;x" becomes "abc"; null input is returned as null.
		if (properties != null && properties.Contains("&lt;"))
		{
			properties = properties.Substring(0, properties.IndexOf("&lt;"));
		}

		return properties;
	}

	public static string ComputeKeyedHash(string input, byte[] prefix)
	{
		if (prefix == null)
		{
			return input;
		}

		var unprefixedData = System.Text.Encoding.UTF8.GetBytes(input);
		return ComputeKeyedHash(unprefixedData, prefix);
	}

	public static string ComputeKeyedHash(double number, byte[] prefix)
	{
		if (prefix == null)
		{
			return number.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}

		var unprefixedData = BitConverter.GetBytes(number);
		return ComputeKeyedHash(unprefixedData, prefix);
    }

	public static string ComputeKeyedHash(int number, byte[] prefix)
    {
	    if (prefix == null)
	    {
		    return number.ToString();
	    }

	    var unprefixedData = BitConverter.GetBytes(number);
	    return ComputeKeyedHash(unprefixedData, prefix);
    }
    
	/// <summary>
	/// The prefix bytes go first. The 16-byte MD5 digest is 24 Base64 characters ending in "==", so
	/// 22 characters are returned.
	/// </summary>
	public static string ComputeKeyedHash(byte[] unprefixedData, byte[] prefix)
	{
		var data = new byte[unprefixedData.Length + prefix.Length];
		prefix.CopyTo(data, 0);
		unprefixedData.CopyTo(data, prefix.Length);

		using var md5 = MD5.Create();
		return Convert.ToBase64String(md5.ComputeHash(data)).TrimEnd('=');
    }

	public static string HashIfMarked(string original, byte[] prefix)
	{
		// Only values that contain a dot are hashed; a null original throws here.
		if (!original.Contains("."))
		{
			return original;
		}

		return ComputeKeyedHash(original, prefix);
	}

	public static string ComposeText(string original, string prefix, int userDirectedPrefix)
	{
		if (prefix == null)
		{
			return original;
		}

		// With original "A" and prefix "P", mode 2 gives "P_A", mode 3 gives "A_P", and any other
		// mode but 1 returns "A".
		switch (userDirectedPrefix)
		{
			case 0:
				return original;
			case 1:
				return prefix;
			case 2:
				return prefix + "_" + original;
			case 3:
				return original + "_" + prefix;
			default:
				return original;
		}
    }

	public static IEnumerable GetBasePoints()
	{
		// The project's base points are copied before the shared default is appended, so the
		// default is always last.
		var basePointList = new List<BasePoint>(ProjectInfo.GetBasePoints());
		basePointList.Add(DefaultBasePoint);

		return basePointList;
	}

	public static string GetModelFileName(Tekla.Structures.Model.Model model)
	{
		return Path.GetFileNameWithoutExtension(model.GetInfo().ModelPath);
	}

	public static nint GetMainWindowHandle()
	{
		return MainWindow.Frame.Handle;
	}

	public static nint GetTopLevelHandle()
	{
		var mainWindowHandle = MainWindow.Frame.Handle;
		// Walks down the first-child chain and then finds the child of class
		// "aheader_window_class" before passing it to HandleValidator.GetPreviousWindow.
		var child1 = HandleValidator.FindWindowEx(mainWindowHandle, IntPtr.Zero, null, string.Empty);
		var child2 = HandleValidator.FindWindowEx(child1, IntPtr.Zero, null, null);
		var child3 = HandleValidator.FindWindowEx(child2, IntPtr.Zero, "aheader_window_class", null);
		return HandleValidator.GetPreviousWindow(child3);
	}

	public static void ConsumeArgs(string[] text)
	{
		for (int i = 0; i < text.Length; ++i)
		{
		}
	}

	public static void TimeAction(Action toBenchmark, string testName)
	{
		GC.Collect();
		// The first call is untimed, so one-time start-up costs stay out of the measurement.
		toBenchmark.Invoke();

		var stopwatch = System.Diagnostics.Stopwatch.StartNew();
		toBenchmark.Invoke();
		stopwatch.Stop();

		ConsumeArgs(new[] { "### Benchmarking => [" + testName + "] ###", "\t ", stopwatch.ElapsedMilliseconds.ToString(), "ms", });
	}
    
	public static List<string> GetPropertyNames(Type type)
    {
	    return type.GetProperties().Select(prop => prop.Name).ToList();
	}
    
	public static string GetPropertyText(Tekla.Structures.Drawing.Drawing drawing, string propertyName)
	{
		var value = drawing.GetType().GetProperty(propertyName)?.GetValue(drawing);
		// DateTime.MinValue is treated as unset. A missing property or a null value also gives
		// null.
		if (value is DateTime dateTime && dateTime == DateTime.MinValue)
		{
			return null;
		}

		return value?.ToString();
	}
}
