/// <summary>
/// Exception type with one static text value loaded from the string pool when the type initializes.
/// </summary>
internal sealed class RouteSettings : ContextException
{
    private static readonly string Text = StringPool.GetString(744450753);
}
