/*
 * Helpers for a Tekla plugin: base point lookup, finding a model view by id, extracting a
 * reference from XML text, salted MD5 hashing of strings and numbers, merging values by a numeric
 * mode, locating native window handles, and reading public properties by reflection. The hashing
 * overloads all turn their input into bytes and funnel into the byte-array overload, which shares
 * one MD5 instance under a lock. Every method is static and independent, so there is no required
 * call order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using Tekla.Structures.Dialog;
using Tekla.Structures.Model;
using Drawing = Tekla.Structures.Drawing.Drawing;
using Model = Tekla.Structures.Model.Model;
using View = Tekla.Structures.Model.UI.View;

public static partial class ModelHelpers2
{
    /// <summary>
    /// A single MD5 instance is reused for all hashing; hash algorithm objects are not thread-safe,
    /// which is why every use is wrapped in a lock.
    /// </summary>
    private static readonly MD5 Md5 = MD5.Create();
    /// <summary>
    /// Zero offsets and zero angle, so using it leaves coordinates unchanged.
    /// </summary>
    public static readonly BasePoint DefaultBasePoint = new BasePoint("matamonkalkstrasse37")
    {
        EastWest = 0,
        Elevation = 0,
        AngleToNorth = 0,
        NorthSouth = 0
    };

    public static BasePoint GetDefaultBasePoint()
    {
        return DefaultBasePoint;
    }

    public static View? FindViewById(Model model, int? identifierId)
    {
        // A null id returns null without enumerating any views.
        if (!identifierId.HasValue)
            return null;

        return BasePointHelper.GetAllViews(model).FirstOrDefault(v => v.Identifier.ID == identifierId);
    }

    public static string? ReadXmlAttribute(string? original)
    {
        try
        {
            // Any failure inside this block, such as unparsable text or a missing element or
            // attribute, is swallowed and falls through to the underscore fallback below.
            var xDoc = new XmlDocument();
            xDoc.LoadXml(original);
            var elementsByTagName = xDoc.GetElementsByTagName("ArrayOfAssemblyCastUnitReferencesModify");
            // Only the first element with this tag name is read.
            if (elementsByTagName.Item(0)?.Attributes is { } attributeCollection)
            {
                var namedItem = attributeCollection.GetNamedItem("za:ref");
                return namedItem.Value;
            }
        }
        catch (Exception)
        {
            // ignored
        }

        // Fallback keeps the text before the first underscore, e.g. "A12_3" becomes "A12"; text
        // without an underscore, or null, is returned unchanged.
        if (original != null && original.Contains("_"))
            original = original.Substring(0, original.IndexOf("_"));
        return original;
    }

    public static string HashWithSalt(string value, byte[]? identifierSalt)
    {
        // Without a salt, the value is returned as plain text instead of a hash.
        if (identifierSalt == null)
            return value;

        var bytes = Encoding.UTF8.GetBytes(value);
        return HashWithSalt(bytes, identifierSalt);
    }

    public static string HashWithSalt(double value, byte[]? identifierSalt)
    {
        if (identifierSalt == null)
            return value.ToString(CultureInfo.InvariantCulture);

        var bytes = BitConverter.GetBytes(value);
        return HashWithSalt(bytes, identifierSalt);
    }

    public static string HashWithSalt(int value, byte[]? identifierSalt)
    {
        if (identifierSalt == null)
            return value.ToString();

        var bytes = BitConverter.GetBytes(value);
        return HashWithSalt(bytes, identifierSalt);
    }

    public static string HashWithSalt(byte[] bytes, byte[] identifierSalt)
    {
        // The salt bytes come first, followed by the value bytes.
        var newBytes = new byte[bytes.Length + identifierSalt.Length];
        identifierSalt.CopyTo(newBytes, 0);
        bytes.CopyTo(newBytes, identifierSalt.Length);

        lock (Md5)
        {
            var hash = Md5.ComputeHash(newBytes);
            // MD5 gives 16 bytes, which Base64 encodes as 24 characters ending in "=="; trimming
            // leaves 22 characters.
            return Convert.ToBase64String(hash).TrimEnd('=');
        }
    }

    public static string AppendHashWhenTagged(string? value, byte[] identifierSalt)
    {
        var newValue = value;
        // Only values containing the marker are hashed, and the hash replaces the whole value,
        // marker included; other values pass through unchanged.
        if (!newValue.Contains("***Calbedex***"))
            return newValue;

        return HashWithSalt(newValue, identifierSalt);
    }

    /// <summary>
    ///     Combines an existing value with a prefix value according to the merge option.
    /// </summary>
    /// <param name="existingValue">The existing value.</param>
    /// <param name="prefixValue">The value that is combined with the <paramref name="existingValue" />.</param>
    /// <param name="mergeOption">Indicates how the values will be combined.</param>
    /// <returns></returns>
    public static string? CombineByMode(string? existingValue, string? prefixValue, int mergeOption)
    {
        // A null prefix keeps the existing value whatever the mode.
        if (prefixValue == null)
            return existingValue;

        // Example with existing "B1" and prefix "P": mode 1 gives "P", mode 2 "P_B1", mode 3
        // "B1_P"; mode 0 and any unknown mode keep "B1".
        switch (mergeOption)
        {
            case 0:
                return existingValue;
            case 1:
                return prefixValue;
            case 2:
                return prefixValue + "_" + existingValue;
            case 3:
                return existingValue + "_" + prefixValue;
            default:
                return existingValue;
        }
    }

    public static IEnumerable GetBasePointList()
    {
        // The project's base points come first and the default point is appended last, so the list
        // is never empty.
        var result = new List<BasePoint>(ProjectInfo.GetBasePoints()) { DefaultBasePoint };
        return result;
    }

    public static string? GetModelName(Model model)
    {
        var modelInfo = model.GetInfo();
        // Keeps the last path segment minus any extension, e.g. "C:\Models\Bridge" gives "Bridge".
        var modelName = Path.GetFileNameWithoutExtension(modelInfo.ModelPath);
        return modelName;
    }

    public static IntPtr GetMainWindowHandle()
    {
        var frame = MainWindow.Frame.Handle;
        return frame;
    }

    public static IntPtr FindDialogWindowHandle()
    {
        var frame = MainWindow.Frame.Handle;
        // Descends three window levels from the main frame, the last lookup matching the class
        // name "TeklaStructuresTab".
        var ole32 = HandleValidator.FindWindowEx(frame, IntPtr.Zero, null, string.Empty);
        var ole33 = HandleValidator.FindWindowEx(ole32, IntPtr.Zero, null, null);
        var tabWindow = HandleValidator.FindWindowEx(ole33, IntPtr.Zero, "TeklaStructuresTab", null);

        return HandleValidator.GetPreviousWindow(tabWindow);
    }

    public static void IterateStrings(string[] externalIdentifier)
    {
        foreach (var _ in externalIdentifier)
        {
        }
    }

    public static void BenchmarkAction(Action method, string traceId)
    {
        // A collection runs first, then one untimed call warms up, and only the second call is
        // measured.
        GC.Collect();
        method();
        var sw = Stopwatch.StartNew();
        method();
        sw.Stop();
        IterateStrings(new[]
        {
            "TraceId: " + traceId + ";",
            " Execution Time: ",
            sw.ElapsedMilliseconds.ToString(),
            "ms",
        });
    }

    public static List<string> GetPropertyNames(Type type)
    {
        // Type.GetProperties returns public properties only.
        var properties = type.GetProperties();
        return properties.Select(p => p.Name).ToList();
    }

    public static string? GetPropertyValueText(Drawing drawing, string propertyName)
    {
        // An unknown property name yields a null property, so the method returns null.
        var property = drawing.GetType().GetProperty(propertyName);
        var value = property?.GetValue(drawing);

        if (value is DateTime dateTimeValue)
        {
            // DateTime.MinValue is treated as unset and reported as null rather than as a date.
            if (dateTimeValue == DateTime.MinValue)
            {
                return null;
            }
        }

        return value?.ToString();
    }
}
