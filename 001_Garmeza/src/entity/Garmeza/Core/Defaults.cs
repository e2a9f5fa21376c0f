/// <summary>
/// Exception raised with ErrorCode2.Timeout, where a null or omitted message falls back to a fixed
/// resource string.
/// </summary>
internal sealed class Defaults : GenerationException
{
    private static readonly string DefaultMessage = ResourceStrings.LookupString(-337272729);

    public Defaults()
        : this(DefaultMessage)
    {
    }

    public Defaults(string message)
        : base(message ?? DefaultMessage, ErrorCode2.Timeout)
    {
    }
}
