/// <summary>
/// Exception carrying the caller's message and the faulty-or-missing-texture-mesh error code.
/// </summary>
internal sealed class DefaultLabelHolder : GenerationException
{
    private static readonly string defaultLabel = ResourceStrings.LookupString(-337271243);

    public DefaultLabelHolder(string message)
        : base(message, ErrorCode2.FaultyOrNoTextureMesh)
    {
    }
}
