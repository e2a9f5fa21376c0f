/*
 * Base node for a tree of XML elements. Subclasses supply the element name, and the default
 * ToXElement emits an empty element with that name, ignoring children and IsActive.
 */
using System.Collections.Generic;
using System.Xml.Linq;

internal abstract class ElementNode
{
    public bool IsActive;
    private readonly List<ElementNode> children;

    public abstract string GetElementName();

    protected ElementNode()
    {
        this.children = new List<ElementNode>();
    }

    protected List<ElementNode> GetChildren()
    {
        return this.children;
    }

    public virtual XElement ToXElement()
    {
        return new XElement(this.GetElementName());
    }

    /// <summary>
    /// Children are appended in call order, and this method does not reject duplicates or null.
    /// </summary>
    public virtual void AddChild(ElementNode child)
    {
        this.GetChildren().Add(child);
    }
}
