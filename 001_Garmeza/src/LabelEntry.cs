/// <summary>
/// Pairs a text label with an integer index as two mutable fields.
/// </summary>
internal struct LabelEntry
{
    public int Index;
    public string Label;

    public LabelEntry(string label, int index)
    {
        Index = index;
        Label = label;
    }
}
