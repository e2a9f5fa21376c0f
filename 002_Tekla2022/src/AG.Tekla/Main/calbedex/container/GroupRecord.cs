using Calbedex.Plugins.Core.Shared.Models;

/// <summary>
/// A tag of the current view that the plug-in sends with an upload (such as the view's id or the
/// location type): its name and guid, its value, and whether the web page may fetch the value again.
/// </summary>
public sealed class GroupRecord : Plugin_AbstractData
{
    private string value;

    private bool supportsValueFetching;

    public string GetValue()
    {
        return value;
    }

    public void SetValue(string newValue)
    {
        value = newValue;
    }

    public bool GetSupportsValueFetching()
    {
        return supportsValueFetching;
    }

    public void SetSupportsValueFetching(bool newValue)
    {
        supportsValueFetching = newValue;
    }
}
