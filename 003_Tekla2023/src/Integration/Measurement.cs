/// <summary>
/// Pairs a numeric amount with an optional unit string. The setters store values unchecked, so
/// units are never converted or validated here.
/// </summary>
public sealed class Measurement
{
    private double amount;
    private string? unit;

    public double GetAmount()
    {
        return this.amount;
    }

    public void SetAmount(double argument)
    {
        this.amount = argument;
    }

    public string? GetUnit()
    {
        return this.unit;
    }

    public void SetUnit(string? argument)
    {
        this.unit = argument;
    }
}
