/// <summary>
/// Parses a scalar JSON string into a LongId, or null when unparseable.
/// </summary>
internal sealed class SvIdParser : ScalarJsonConverter<LongId?>
{
    internal override LongId? ParseValue(string value)
    {
        return LongId.ParseOrNull(value);
    }
}
