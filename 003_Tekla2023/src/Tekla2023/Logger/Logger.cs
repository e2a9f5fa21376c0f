/// <summary>
/// Plain data holder pairing a label with start and end offsets.
/// </summary>
public sealed class RangeRecord
{
    public long StartOffset
    {
        get;set;
    }

    public long EndOffset
    {
        get;set;
    }

    public string Label { get; set; }
}
