/*
 * Abstract wrapper around a Type fixed at construction. Subclasses supply a Name and a
 * DeclarationKind.
 */
using System;

internal abstract class TypeWrapper
{
    private readonly Type targetType;

    public abstract DeclarationKind CreateDescriptor();

    public abstract string Name { get; }

    protected TypeWrapper(Type type)
    {
        targetType = type;
    }

    public Type GetTargetType()
    {
        return targetType;
    }

    public string GetTypeFullName()
    {
        // A null Type throws here, and FullName itself can be null, for example for generic type
        // parameters.
        return GetTargetType().FullName;
    }
}
