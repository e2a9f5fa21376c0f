/*
 * Folder node with an optional parent id, a name, a write flag, and required drawing and model
 * metadata id lists.
 */
using System.Collections.Generic;

internal sealed class Folder {
    public long Id;
    public long? ParentID;
    public string Name;
    public bool CanWrite;
    public List<long> RequiredDrawingMetadata;
    public List<long> RequiredModelMetadata;
}
