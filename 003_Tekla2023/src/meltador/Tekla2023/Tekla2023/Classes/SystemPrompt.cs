/// <summary>
/// Mutable holder for a title, a description and a string-to-string tag dictionary, read and
/// written through get/set method pairs. Every field stays null until set, and SetTags stores the
/// caller's dictionary reference itself.
/// </summary>
public sealed class RecordInfo
{
    private string title;
    private string description;
    private System.Collections.Generic.Dictionary<string, string> tags;

    public string GetTitle()
    {
        return title;
    }

    public void SetTitle(string value)
    {
        title = value;
    }

    public string GetDescription()
    {
        return description;
    }

    public void SetDescription(string value)
    {
        description = value;
    }

    public System.Collections.Generic.Dictionary<string, string> GetTags()
    {
        return tags;
    }

    public void SetTags(System.Collections.Generic.Dictionary<string, string> value)
    {
        tags = value;
    }
}
