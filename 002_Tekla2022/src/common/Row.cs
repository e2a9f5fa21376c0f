/// <summary>
/// Holds three independent strings, primary, secondary and tertiary, each behind its own getter and
/// setter. No value is checked or changed on the way in or out.
/// </summary>
internal sealed class LabelSet
{
    private string primaryText;
    private string secondaryText;
    private string tertiaryText;

    /// <summary>
    /// Sets all three values through the setters, so null is stored as given.
    /// </summary>
    public LabelSet(string primaryText, string secondaryText, string tertiaryText)
    {
        SetPrimaryText(primaryText);
        SetSecondaryText(secondaryText);
        SetTertiaryText(tertiaryText);
    }

    public string GetPrimaryText()
    {
        return primaryText;
    }

    public void SetPrimaryText(string value)
    {
        primaryText = value;
    }

    public string GetSecondaryText()
    {
        return secondaryText;
    }

    public void SetSecondaryText(string value)
    {
        secondaryText = value;
    }

    public string GetTertiaryText()
    {
        return tertiaryText;
    }

    public void SetTertiaryText(string value)
    {
        tertiaryText = value;
    }
}
