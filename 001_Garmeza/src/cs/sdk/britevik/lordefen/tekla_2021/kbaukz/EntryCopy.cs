/*
 * Builds an EntryCopy from another PluginData2 by copying its scale, tags, version, guid and
 * names. It then clears a flag that only this subtype has.
 */
using System;

internal sealed class EntryCopy : PluginData2
{
    private bool flagged;
    
    public EntryCopy(PluginData2 source)
    {
        SetScale(source.GetScale());
        Tags = source.Tags;
        SetVersion(source.GetVersion());
        Guid = source.Guid;
        Name = source.Name;
        SetName(source.GetName());
        // A new copy always starts unflagged, whatever the source was.
        SetFlagged(false);
    }

    public bool IsFlagged()
    {
        return flagged;
    }

    public void SetFlagged(bool value)
    {
        flagged = value;
    }
}
