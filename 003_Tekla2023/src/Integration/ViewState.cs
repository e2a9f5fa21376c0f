/// <summary>
/// Keeps view state behind IFeatureToggles: a LongId source, switches for comments, upload and
/// clash, dirty and locked markers, and two string lists. Every accessor stores or returns its
/// value as given, so the flags never affect one another; setting dirty, for instance, leaves
/// locked unchanged.
/// </summary>
internal sealed class ViewState : IFeatureToggles
{
    private LongId source;
    private bool commentsEnabled;
    private bool uploadEnabled;
    private bool clashEnabled;
    private bool isDirty;
    private bool isLocked;
    /// <summary>
    /// The getters return this same list object, so adding to the list returned by GetTags or
    /// GetNotes changes this state directly. Until a setter runs, both lists are null.
    /// </summary>
    private System.Collections.Generic.List<string> tags;
    private System.Collections.Generic.List<string> notes;

    public LongId GetSource()
    {
        return this.source;
    }

    public void SetSource(LongId argument)
    {
        this.source = argument;
    }

    public bool IsCommentsEnabled()
    {
        return this.commentsEnabled;
    }

    public void SetCommentsEnabled(bool argument)
    {
        this.commentsEnabled = argument;
    }

    public bool IsUploadEnabled()
    {
        return this.uploadEnabled;
    }

    public void SetUploadEnabled(bool argument)
    {
        this.uploadEnabled = argument;
    }

    public bool IsClashEnabled()
    {
        return this.clashEnabled;
    }

    public void SetClashEnabled(bool argument)
    {
        this.clashEnabled = argument;
    }

    public bool GetIsDirty()
    {
        return this.isDirty;
    }

    public void SetIsDirty(bool argument)
    {
        this.isDirty = argument;
    }

    public bool GetIsLocked()
    {
        return this.isLocked;
    }

    public void SetIsLocked(bool argument)
    {
        this.isLocked = argument;
    }

    public System.Collections.Generic.List<string> GetTags()
    {
        return this.tags;
    }

    public void SetTags(System.Collections.Generic.List<string> argument)
    {
        this.tags = argument;
    }

    public System.Collections.Generic.List<string> GetNotes()
    {
        return this.notes;
    }

    public void SetNotes(System.Collections.Generic.List<string> argument)
    {
        this.notes = argument;
    }
}
