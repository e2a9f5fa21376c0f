/*
 * Mutable group of Flag items with id, name, revision and description. The list setter stores the
 * caller's reference, not a copy, and the list stays null until it is set.
 */
using System.Collections.Generic;

#nullable disable
public class ProjectGroup
{
  private long id;
  private string name;
  private List<Flag> items;
  private long revision;
  private string description;

  public long Id
  {
    get => this.id;
    set => this.id = value;
  }

  public string Name
  {
    get => this.name;
    set => this.name = value;
  }

  public List<Flag> Items
  {
    get => this.items;
    set => this.items = value;
  }

  public long Revision
  {
    get => this.revision;
    set => this.revision = value;
  }

  public string Description
  {
    get => this.description;
    set => this.description = value;
  }
}
