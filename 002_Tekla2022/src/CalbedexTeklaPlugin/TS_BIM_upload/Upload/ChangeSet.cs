/*
 * Holds an index range plus lists of added and removed bounding boxes, both lists starting empty.
 */
using System.Collections.Generic;

internal sealed class ChangeSet
{
    public int firstIndex;
    public int lastIndex;
    public List<BoundingBox> added = new List<BoundingBox>();
    public List<BoundingBox> removed = new List<BoundingBox>();
}
