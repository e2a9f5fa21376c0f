/// <summary>
/// Mutable store of fourteen boolean flags and five strings. Each value has a get and set method
/// pair that reads or overwrites the field directly, with no validation, change notification or
/// persistence.
/// </summary>
internal sealed class SettingsStore
{
    /// <summary>
    /// Flags declared without an initializer start false. Only flagOne, flagTwelve, flagThirteen
    /// and flagFourteen further down start true.
    /// </summary>
    private bool flagTwo;
    private bool flagThree;
    private bool flagFour;
    private bool flagFive;
    private bool flagSix;
    private bool flagSeven;
    private bool flagEight;
    private bool flagNine;
    private bool flagTen;
    /// <summary>
    /// The text values start null, not empty, until their setter runs, so any getter may return
    /// null on a fresh store.
    /// </summary>
    private string textOne;
    private string textTwo;
    private string textThree;
    private string textFour;
    private bool flagEleven;
    private string textFive;
    /// <summary>
    /// These four default to true, so a new store reports them as on before any setter is called.
    /// </summary>
    private bool flagOne = true;
    private bool flagTwelve = true;
    private bool flagThirteen = true;
    private bool flagFourteen = true;

    /// <summary>
    /// Getters return the stored field as is. No default is reapplied, so an explicit false written
    /// earlier stays false.
    /// </summary>
    public bool GetFlagOne()
    {
        return flagOne;
    }

    /// <summary>
    /// Setters overwrite without condition. Nothing records whether a value was ever set, so a
    /// default and an explicitly written equal value cannot be told apart.
    /// </summary>
    public void SetFlagOne(bool value)
    {
        flagOne = value;
    }

    public bool GetFlagTwelve()
    {
        return flagTwelve;
    }

    public void SetFlagTwelve(bool value)
    {
        flagTwelve = value;
    }

    public bool GetFlagTwo()
    {
        return flagTwo;
    }

    public void SetFlagTwo(bool value)
    {
        flagTwo = value;
    }

    public bool GetFlagThree()
    {
        return flagThree;
    }

    public void SetFlagThree(bool value)
    {
        flagThree = value;
    }

    public bool GetFlagFour()
    {
        return flagFour;
    }

    public void SetFlagFour(bool value)
    {
        flagFour = value;
    }

    public bool GetFlagFive()
    {
        return flagFive;
    }

    public void SetFlagFive(bool value)
    {
        flagFive = value;
    }

    public bool GetFlagSix()
    {
        return flagSix;
    }

    public void SetFlagSix(bool value)
    {
        flagSix = value;
    }

    public bool GetFlagSeven()
    {
        return flagSeven;
    }

    public void SetFlagSeven(bool value)
    {
        flagSeven = value;
    }

    public bool GetFlagEight()
    {
        return flagEight;
    }

    public void SetFlagEight(bool value)
    {
        flagEight = value;
    }

    public bool GetFlagNine()
    {
        return flagNine;
    }

    public void SetFlagNine(bool value)
    {
        flagNine = value;
    }

    public bool GetFlagTen()
    {
        return flagTen;
    }

    public void SetFlagTen(bool value)
    {
        flagTen = value;
    }

    /// <summary>
    /// Returns null until SetTextOne has been called. A null passed to the setter is also kept as
    /// null.
    /// </summary>
    public string GetTextOne()
    {
        return textOne;
    }

    public void SetTextOne(string value)
    {
        textOne = value;
    }

    public string GetTextTwo()
    {
        return textTwo;
    }

    public void SetTextTwo(string value)
    {
        textTwo = value;
    }

    public string GetTextThree()
    {
        return textThree;
    }

    public void SetTextThree(string value)
    {
        textThree = value;
    }

    public string GetTextFour()
    {
        return textFour;
    }

    public void SetTextFour(string value)
    {
        textFour = value;
    }

    public bool GetFlagEleven()
    {
        return flagEleven;
    }

    public void SetFlagEleven(bool value)
    {
        flagEleven = value;
    }

    public bool GetFlagThirteen()
    {
        return flagThirteen;
    }

    public void SetFlagThirteen(bool value)
    {
        flagThirteen = value;
    }

    public bool GetFlagFourteen()
    {
        return flagFourteen;
    }

    public void SetFlagFourteen(bool value)
    {
        flagFourteen = value;
    }

    /// <summary>
    /// Like the other text values, this one is null until set.
    /// </summary>
    public string GetTextFive()
    {
        return textFive;
    }

    public void SetTextFive(string value)
    {
        textFive = value;
    }
}
