/// <summary>
/// Holds a named time span as two long values plus a unit and a category string; nothing checks
/// that the end follows the start, and the unit is never interpreted here.
/// </summary>
public sealed class TimeRange
{
  private long startTime;
  private long endTime;
  private string name;

  private string unit;

  private string category;
  public long GetStartTime() { return startTime; }
  public void SetStartTime(long value) { startTime = value; }
  public long GetEndTime() { return endTime; }
  public void SetEndTime(long value) { endTime = value; }

  public string Name
  {
    get { return name; }
    set { name = value; }
  }
  public string GetUnit() { return unit; }
  public void SetUnit(string value) { unit = value; }
  public string GetCategory() { return category; }
  public void SetCategory(string value) { category = value; }
}
