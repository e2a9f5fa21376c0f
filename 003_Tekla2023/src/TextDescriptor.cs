/// <summary>
/// Report type with a fixed name from the string table that always reports itself disabled.
/// </summary>
internal sealed class TextDescriptor : ReportBase
{
    public override string GetName()
    {
        return StringTable.nyb(-260628646);
    }

    public override bool IsEnabled()
    {
        return false;
    }
}
