/// <summary>
/// Upload-side settings for one plugin. The constructor copies the identifying settings from an
/// existing PluginSettings and starts a fresh upload state. ParsedDescription reads the description
/// through LevelMapper.
/// </summary>
public sealed class UploadModel : PluginSettings
{
    private string _description;
    private bool _included;
    private bool _published;
    private bool _pending;

    public UploadModel(PluginSettings pluginSettings)
    {
        SetScale(pluginSettings.GetScale());
        Tags = pluginSettings.Tags;
        SetLimit(pluginSettings.GetLimit());
        Guid = pluginSettings.Guid;
        Name = pluginSettings.Name;
        SetLabel(pluginSettings.GetLabel());
        // Each new instance starts with an empty description and every status flag false, whatever
        // the source settings hold.
        SetDescription(string.Empty);
        SetIncluded(false);
        SetPublished(false);
        SetPending(false);
    }

    public string GetDescription()
    {
        return _description;
    }

    public void SetDescription(string description)
    {
        _description = description;
    }

    public bool GetIncluded()
    {
        return _included;
    }

    public void SetIncluded(bool included)
    {
        _included = included;
    }

    public bool GetPublished()
    {
        return _published;
    }

    public void SetPublished(bool published)
    {
        _published = published;
    }

    public bool GetPending()
    {
        return _pending;
    }

    public void SetPending(bool pending)
    {
        _pending = pending;
    }

    /// <summary>
    /// Recomputed from the current description on every read, so it follows later SetDescription
    /// calls.
    /// </summary>
    public ServerEntry ParsedDescription => LevelMapper.GetCachedLevel(GetDescription());
}
