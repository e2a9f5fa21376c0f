/*
 * Holds a numeric value and its unit text as given, with no unit checking or conversion.
 */
#nullable disable
public sealed class Measurement
{
  private double value;
  private string unit;

  public double GetValue() => this.value;

  public void SetValue(double value) => this.value = value;

  public string GetUnit() => this.unit;

  public void SetUnit(string value) => this.unit = value;
}
