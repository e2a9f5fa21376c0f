/// <summary>
/// Supplies a default name, fetched from StringPool when the class initializes.
/// </summary>
internal sealed class Defaults
{
    public static string DefaultName = StringPool.GetString(744419802);
}
