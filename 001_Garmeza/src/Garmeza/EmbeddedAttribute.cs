using System;

/// <summary>
/// Marks a type that the program declares for its own use (the attributes that the compiler would otherwise embed).
/// </summary>
[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
internal sealed class EmbeddedAttribute : Attribute
{
}
