/// <summary>
/// Derives from ContextException and holds one static text read from StringPool when the type is
/// initialized.
/// </summary>
internal sealed class DefaultSettings : ContextException
{
    private static readonly string DefaultText = StringPool.GetString(744451247);
}
