/// <summary>
/// Keeps one static string, read once from StringTable by its numeric key.
/// </summary>
internal sealed class ConstantStrings : ConstantsBase
{
    private static readonly string Value = StringTable.GetString(-260588787);
}
