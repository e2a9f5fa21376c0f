/*
 * Mutable holder for an item's name, owner, path and revision; only Name is a property, the rest
 * use get and set methods, and nothing is validated.
 */
#nullable disable
internal sealed class ProjectItem
{
  private string name;
  private ProjectItemOwner owner;
  private string path;
  private long revision;

  public string Name
  {
    get => this.name;
    set => this.name = value;
  }

  public ProjectItemOwner GetOwner() => this.owner;

  public void SetOwner(ProjectItemOwner value) => this.owner = value;

  public string GetPath() => this.path;

  public void SetPath(string value) => this.path = value;

  public long GetRevision() => this.revision;

  public void SetRevision(long value) => this.revision = value;
}
