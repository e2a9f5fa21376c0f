/*
 * Identity key for a TypeBinding. Two keys are equal when their names match exactly (ordinal,
 * case-sensitive) and their CreateBinder categories are equal, which lets them serve as dictionary
 * or set keys.
 */
using System;

internal sealed class ElementKey : IEquatable<ElementKey>
{
	private readonly string name;

	private readonly TypeKind category;

	private readonly TypeBinding source;

	public string Name => name;

	public ElementKey(TypeBinding binding)
	{
		source = binding;
		name = binding.Name;
		category = binding.CreateBinder();
	}

	public TypeKind GetCategory()
	{
		return category;
	}

	public TypeBinding GetSource()
	{
		return source;
	}

	public bool Equals(ElementKey other)
	{
		if (Name.Equals(other.Name))
		{
			return GetCategory() == other.GetCategory();
		}
		return false;
	}

	public override bool Equals(object obj)
	{
		if (obj is ElementKey other)
		{
			return Name.Equals(other.Name) && GetCategory() == other.GetCategory();
		}
		return false;
	}

	public override int GetHashCode()
	{
		// Hashes the name joined with the category text, the same two values Equals compares.
		return (Name + GetCategory().ToString()).GetHashCode();
	}
}
