/*
 * Wraps a Type as a class binding for TypeBinding. The constructor computes the name and the flag
 * once from NameFormatter and caches them, so Name and IsFlagged never recompute. Parameters and
 * Members are kept exactly as passed, and can be changed later through their public fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class ElementDescriptor : TypeBinding
{
    private readonly string _name;
    private readonly bool _flagged;
    public ColumnInfo[] Parameters;
    public List<ItemKey> Members;

    public ElementDescriptor(Type type, ColumnInfo[] parameters, List<ItemKey> members) : base(type)
    {
        // First() throws InvalidOperationException if the sequence is empty, so construction fails
        // for a type that yields no name.
        this._name = NameFormatter.lyv(type, NameFormat.TypeName).__nb8272ca6d15d56749a4e63be().First();
        this.Parameters = parameters;
        this.Members = members;
        this._flagged = NameFormatter.lyy(type);
    }

    public override string Name
    {
        get
        {
            return this._name;
        }
    }

    public bool IsFlagged()
    {
        return this._flagged;
    }

    /// <summary>
    /// Returns Class no matter which type is wrapped.
    /// </summary>
    public override TypeKind CreateBinder()
    {
        return TypeKind.Class;
    }
}
