/// <summary>
/// Copies tolerance, tags, revision, Guid, name and label from an existing PluginSettings and adds
/// a copied flag, which starts false and changes only through SetCopied.
/// </summary>
internal sealed class ClonedItem : PluginSettings
{
    private bool _isCopied;

    public ClonedItem(PluginSettings source)
    {
        SetTolerance(source.GetTolerance());
        Tags = source.Tags;
        SetRevision(source.GetRevision());
        Guid = source.Guid;
        Name = source.Name;
        SetLabel(source.GetLabel());
        SetCopied(false);
    }

    public bool IsCopied()
    {
        return _isCopied;
    }

    public void SetCopied(bool value)
    {
        _isCopied = value;
    }
}
