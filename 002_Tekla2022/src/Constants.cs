/// <summary>
/// Holds a single mutable static integer code, exposed as DefaultCode.
/// </summary>
internal sealed class Constants
{
    public static int DefaultCode = 734003200;
}
