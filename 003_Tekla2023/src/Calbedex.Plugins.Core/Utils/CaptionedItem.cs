/// <summary>
/// Stores one string: GetValue returns whatever SetValue last stored, and null before the first
/// call.
/// </summary>
internal sealed class CaptionedItem : IStringSetting
{
    private string _value;

    public string GetValue()
    {
        return _value;
    }

    public void SetValue(string value)
    {
        _value = value;
    }
}
