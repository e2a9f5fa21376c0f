using System.Globalization;
using System.IO;

/// <summary>
/// The number format used to write and read coordinates, sizes and other numbers in files, XML and
/// exchange strings: culture independent ('.' as decimal separator, no group separator), so that a model
/// exported on one machine reads the same on another. The code names the same format in several ways.
/// </summary>
internal static class NumberFormats
{
    public static readonly NumberFormatInfo Invariant = CreateInvariant();

    public static readonly NumberFormatInfo Default = Invariant;

    public static readonly NumberFormatInfo Culture = Invariant;

    public static readonly NumberFormatInfo DIAGNOSTIC = Invariant;

    public static readonly NumberFormatInfo CUS_CLUTURE_INFO = Invariant;

    public static readonly NumberFormatInfo NumberSpecification = Invariant;

    /// <summary> The path of a file with the given name in the user's temporary folder (where tools write their results). </summary>
    public static string GetTempFilePath(string fileName)
    {
        return Path.Combine(Path.GetTempPath(), fileName ?? string.Empty);
    }

    private static NumberFormatInfo CreateInvariant()
    {
        NumberFormatInfo info = (NumberFormatInfo)CultureInfo.InvariantCulture.NumberFormat.Clone();
        info.NumberDecimalSeparator = ".";
        info.NumberGroupSeparator = string.Empty;
        return NumberFormatInfo.ReadOnly(info);
    }
}
