/*
 * Mutable holder for an owner id, a name, a schema kind, a level and child view kinds. Nothing is
 * validated, so unset references stay null and Level defaults to 0.
 */
using System.Collections.Generic;

internal sealed class ModelNode2 {
    private LongId owner;
    private string name;
    private PropertyKind schema;
    private int level;
    private List<ViewKind> children;

    public LongId Owner {
        get {
            return owner;
        }
        set {
            owner = value;
        }
    }

    public string Name {
        get {
            return name;
        }
        set {
            name = value;
        }
    }

    public PropertyKind GetSchema() {
        return schema;
    }

    public void SetSchema(PropertyKind value) {
        schema = value;
    }

    public int Level {
        get {
            return level;
        }
        set {
            level = value;
        }
    }

    public List<ViewKind> GetChildren() {
        return children;
    }

    /// <summary>
    /// Stores the caller's own list, so later changes to it show through GetChildren.
    /// </summary>
    public void SetChildren(List<ViewKind> value) {
        children = value;
    }
}
