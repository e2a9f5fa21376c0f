/// <summary>
/// Adds one nullable UserProfile2 property, Project, to what ListingBase provides.
/// </summary>
internal sealed class ProjectHolder : ListingBase
{
    private UserProfile2? project;

    public UserProfile2? Project
    {
        get { return this.project; }
        set { this.project = value; }
    }
}
