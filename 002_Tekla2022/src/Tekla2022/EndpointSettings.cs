/// <summary>
/// Exception type with one static text value loaded from the string pool when the type initializes.
/// </summary>
internal sealed class EndpointSettings : ContextException
{
    private static readonly string Text = StringPool.GetString(744450966);
}
