/// <summary>
/// Report whose name comes from the string table and which is always disabled.
/// </summary>
internal sealed class TextDescriptor : ReportBase
{
    public override string GetName()
    {
        return StringTable.GetString(-260628646);
    }

    public override bool IsEnabled()
    {
        return false;
    }
}
