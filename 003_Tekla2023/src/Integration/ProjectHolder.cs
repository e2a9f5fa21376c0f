internal sealed class ProjectHolder : FolderBase
{
    private UserProfile2? project;

    public UserProfile2? Project
    {
        get { return this.project; }
        set { this.project = value; }
    }
}
