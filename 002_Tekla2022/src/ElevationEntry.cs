/// <summary>
/// Mutable holder pairing an elevation number with a text label, read and written through get/set
/// methods without validation.
/// </summary>
public sealed class ElevationEntry
{
    private double _value;
    public double GetElevation()
    {
        return this._value;
    }
    public void SetElevation(double value)
    {
        this._value = value;
    }
    private string _value_s;
    public string GetLabel()
    {
        return this._value_s;
    }
    public void SetLabel(string value)
    {
        this._value_s = value;
    }
}
