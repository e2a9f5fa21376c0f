/*
 * Flattens a tree of elements into a new list. SourceFile and Triangle entities are kept without
 * any bounds check. The members of an ElementGroup are searched recursively in place of the group
 * itself. Any other entity is kept when the box filled by ApplyState intersects bounds.
 */
using System.Collections.Generic;

internal static class ElementFilter
{
    public static List<XmlElementBase2> FilterElements(List<XmlElementBase2> entities, BoundingBox3 bounds)
    {
        var list = new List<XmlElementBase2>();
        foreach (XmlElementBase2 entity in entities)
        {
            if (entity is SourceFile || entity is Triangle)
            {
                list.Add(entity);
            }
            else if (entity is ElementGroup)
            {
                ElementGroup grp = (ElementGroup)entity;
                list.AddRange(FilterElements(grp.Children, bounds));
            }
            else
            {
                var bbox = new BoundingBox3();
                entity.ApplyState(bbox);
                if (bounds.Intersects(bbox))
                {
                    list.Add(entity);
                }
            }
        }

        return list;
    }
}
