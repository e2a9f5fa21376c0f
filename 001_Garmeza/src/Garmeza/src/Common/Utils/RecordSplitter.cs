/// <summary>
/// Splits a record at '@' into at most three fields, the last keeping any further '@'.
/// </summary>
internal sealed class RecordSplitter
{
    public static string[] SplitFields(string record)
    {
        return record.Split(new char[] { '@' }, 3);
    }
}
