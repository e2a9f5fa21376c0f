/// <summary>
/// Turns a string into a LongId by passing it to LongId.Parse.
/// </summary>
internal sealed class ResultLoader : StringValueConverter<LongId>
{
    internal override LongId ParseValue(string value)
    {
        return LongId.Parse(value);
    }
}
