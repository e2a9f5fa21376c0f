/*
 * Base node of an element tree: each node names its XML element and holds a child list. The base
 * ToXElement gives an empty element and leaves the children out.
 */
using System.Collections.Generic;
using System.Xml.Linq;

internal abstract class ModelNode
{
    public abstract string GetElementName();

    private readonly List<ModelNode> children;
    public bool IsSelected;

    protected ModelNode()
    {
        children = new();
    }

    protected List<ModelNode> GetChildren()
    {
        return children;
    }

    public virtual XElement ToXElement()
    {
        return new(
            GetElementName());
    }

    public virtual void AddChild(
        ModelNode element)
    {
        GetChildren()
            .Add(
                element);
    }
}
