/*
 * Describes an enum type for serialization. It stores the first serialized name that NameResolver
 * gives for the type, keeps the supplied members and reports its declaration kind as Enum.
 */
using System;
using System.Linq;

internal sealed class TypeDescriptor : TypeWrapper
{
    private readonly string name;
    public EnumMemberInfo[] Members;

    public TypeDescriptor(Type type, EnumMemberInfo[] members) : base(type)
    {
        name = NameResolver.Resolve(type, NameKind.Serialized).GetNames().First();
        Members = members;
    }

    public override string Name
    {
        get { return name; }
    }

    public override DeclarationKind CreateDescriptor()
    {
        return DeclarationKind.Enum;
    }
}
