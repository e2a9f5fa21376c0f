/*
 * Plugin data for one project section. Title, owner and the list of ProjectDataRecord items are
 * reached through get/set methods, while code and label are properties. Values are stored as
 * given, and items stays null until SetItems is called.
 */
using System.Collections.Generic;
using Calbedex.Plugins.Core.Shared.Models;
using Newtonsoft.Json;

public sealed class ProjectSection : Plugin_AbstractData
{
  private string title;
  private string code;
  private string label;
  private List<ProjectDataRecord> items;
  private string owner;
  public string GetTitle() { return title; }
  public void SetTitle(string value) { title = value; }
  public string Code { get { return code; } set { code = value; } }
  public string Label { get { return label; } set { label = value; } }
  public List<ProjectDataRecord> GetItems() { return items; }
  public void SetItems(List<ProjectDataRecord> value) { items = value; }
  public string GetOwner() { return owner; }
  public void SetOwner(string value) { owner = value; }
}
