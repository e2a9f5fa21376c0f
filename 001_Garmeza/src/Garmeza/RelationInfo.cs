/// <summary>
/// Settable record of a labeled span in start and end ticks, with two building model ids.
/// </summary>
public sealed class TimeInterval
{
    public long StartTicks { get; set; }
    public long EndTicks { get; set; }
    public string Label { get; set; }
    public long BuildingModelId { get; set; }
    public long BuildingModelBaseId { get; set; }
}
