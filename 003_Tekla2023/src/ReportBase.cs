/// <summary>
/// A part of a report: its name, and whether it is written.
/// </summary>
internal abstract class ReportBase
{
    public abstract string GetName();

    public abstract bool IsEnabled();
}
