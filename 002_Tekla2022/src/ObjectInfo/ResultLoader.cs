/// <summary>
/// Converts a string into a LongId by delegating to LongId.Parse.
/// </summary>
internal sealed class ResultLoader : StringValueConverter<LongId>
{
    internal override LongId ParseValue(string value)
    {
        LongId result = LongId.Parse(value);
        return result;
    }
}
