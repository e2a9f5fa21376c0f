using System;

/// <summary>
/// Marks a struct whose fields are all readonly (a value that never changes after it is made),
/// the compiler's read-only mark.
/// </summary>
[AttributeUsage(AttributeTargets.Struct, Inherited = false)]
internal sealed class IsReadOnlyAttribute : Attribute
{
}
