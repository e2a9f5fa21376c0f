/// <summary>
/// Reads a LongId from a scalar JSON value through LongId.Parse.
/// </summary>
internal sealed class SvFactory : ScalarJsonConverter<LongId>
{
    internal override LongId ParseValue(string value)
    {
        return LongId.Parse(value);
    }
}
