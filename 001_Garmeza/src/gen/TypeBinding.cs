/*
 * Abstract binding between a runtime Type, fixed at construction, and a binder that subclasses
 * create; the type name is read from the stored Type on every request.
 */
using System;

internal abstract class TypeBinding
{
	private readonly Type targetType;

	public abstract TypeKind CreateBinder();

	public abstract string Name { get; }

	protected TypeBinding(Type targetType)
	{
		this.targetType = targetType;
	}

	public Type GetTargetType()
	{
		return targetType;
	}

	public string GetTargetTypeName()
	{
		return GetTargetType().FullName;
	}
}
