using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Model;

/// <summary>
/// Binds a type to its member accessors and entries
/// </summary>
internal sealed class PropertyMap : TypeBinding
{
    private readonly string TypeName;
    private readonly bool IsGeneric;
    public MemberTypeInfo[] Accessors;
    public List<ElementKey> Entries;

    /// <summary>
    /// Gets the name of the bound type
    /// </summary>
    public override String Name
    {
        get
        {
            return this.TypeName;
        }
    }

    public Boolean IsNullableType()
    {
        return this.IsGeneric;
    }

    /// <summary>
    /// Constructor - initializes a new instance of PropertyMap
    /// </summary>
    /// <param name="teklaType">Type to bind</param>
    public PropertyMap(Type teklaType, MemberTypeInfo[] accessors, List<ElementKey> entries) : base(teklaType)
    {
        this.TypeName = Enumerable.First(SchemaTypeFactory.CreateContract(teklaType, FilterFlags.All).Aliases());
        this.Accessors = accessors;
        this.Entries = entries;
        this.IsGeneric = SchemaTypeFactory.HasGenericArguments(teklaType);
    }

    public override TypeKind CreateBinder()
    {
        return TypeKind.Class;
    }
}
