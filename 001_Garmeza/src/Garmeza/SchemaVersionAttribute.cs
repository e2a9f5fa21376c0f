/*
 * An attribute carrying one byte version number, allowed once per target and not inherited by
 * derived types.
 */
using System;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Interface | AttributeTargets.Delegate, AllowMultiple = false, Inherited = false)]
[Embedded]
internal sealed class SchemaVersionAttribute : Attribute
{
	public readonly byte Version;

	public SchemaVersionAttribute(byte version)
	{
		Version = version;
	}
}
