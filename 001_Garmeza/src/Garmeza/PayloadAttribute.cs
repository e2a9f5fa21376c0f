using System;

/// <summary>
/// Marks how a type, member or generic argument treats null (one flag, or one flag for each part of the type),
/// as the compiler writes it; SchemaVersionAttribute gives the default for the members of a type.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.GenericParameter, AllowMultiple = false, Inherited = false)]
[Embedded]
internal sealed class PayloadAttribute : Attribute
{
	public readonly byte[] Flags;

	public PayloadAttribute(byte flag)
	{
		Flags = new byte[] { flag };
	}

	public PayloadAttribute(byte[] flags)
	{
		Flags = flags;
	}
}
