/// <summary>
/// Stores three integer levels behind explicit get and set methods, with no validation. It also
/// holds a PublishRequest as the Viewport property.
/// </summary>
public sealed class ViewState
{
    int firstLevel;
    int secondLevel;
    int thirdLevel;

    public PublishRequest Viewport { get; set; }

    public int GetFirstLevel()
    {
        return firstLevel;
    }

    public void SetFirstLevel(int value)
    {
        firstLevel = value;
    }

    public int GetSecondLevel()
    {
        return secondLevel;
    }

    public void SetSecondLevel(int value)
    {
        secondLevel = value;
    }

    public int GetThirdLevel()
    {
        return thirdLevel;
    }

    public void SetThirdLevel(int value)
    {
        thirdLevel = value;
    }
}
