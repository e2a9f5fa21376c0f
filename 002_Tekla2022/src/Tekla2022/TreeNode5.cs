/*
 * Holds plain data in two classes. TreeNode5 keeps an owner id, a name, a root PropertyType, a
 * depth and a list of child ResourceKind values, and LabelSet2 keeps three label strings. Neither
 * class checks the values it is given.
 */
using System.Collections.Generic;

internal sealed class TreeNode5
{
    private LongId owner;
    private string name;
    private PropertyType root;
    private int depth;
    private List<ResourceKind> children;

    public LongId Owner { get { return owner; } set { owner = value; } }
    public string Name { get { return name; } set { name = value; } }
    public PropertyType GetRoot() { return root; }
    public void SetRoot(PropertyType value) { root = value; }
    public int Depth { get { return depth; } set { depth = value; } }
    public List<ResourceKind> GetChildren() { return children; }
    /// <summary>
    /// Stores the caller's list itself, so later changes to that list show through GetChildren;
    /// children stays null until this is called.
    /// </summary>
    public void SetChildren(List<ResourceKind> value) { children = value; }
}

public sealed class LabelSet2
{
    private string title;
    private string subtitle;
    private string footer;

    public string GetTitle() { return title; }
    public void SetTitle(string value) => title = value;
    public string GetSubtitle() { return subtitle; }
    public void SetSubtitle(string value) => subtitle = value;
    public string GetFooter() { return footer; }
    public void SetFooter(string value) => footer = value;
}
