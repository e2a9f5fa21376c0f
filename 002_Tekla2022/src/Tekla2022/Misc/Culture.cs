using System.Globalization;

/// <summary>
/// The culture that numbers are written and parsed with in files, XML attributes and the
/// messages to the Calbedex service: always the invariant culture (a '.' decimal separator),
/// whatever the user's settings. The code names it in several ways.
/// </summary>
internal static class Culture
{
    public static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

    public static readonly CultureInfo Provider = CultureInfo.InvariantCulture;

    public static readonly NumberFormatInfo DoubleFormatting = CultureInfo.InvariantCulture.NumberFormat;
}
