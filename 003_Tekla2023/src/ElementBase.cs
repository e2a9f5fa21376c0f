using System.Collections.Generic;

/// <summary>
/// Base of the builders of a drawing's shapes (ShapeFactory's arc, label and path builders):
/// each has the id of the shape it builds and renders itself into the drawing's element list.
/// </summary>
internal abstract class ElementBase
{
    private readonly int id;

    protected ElementBase(int id)
    {
        this.id = id;
    }

    /// <summary>The id of the shape that this builder builds.</summary>
    public int Id => id;

    /// <summary>Adds the elements of the shape to <paramref name="elements"/>, at the given drawing order and layer.</summary>
    public abstract void Render(List<Element> elements, int order, int layer);
}
