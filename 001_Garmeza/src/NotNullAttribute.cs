using System;

/// <summary>
/// Marks a parameter that the method checks for null (ArgumentGuards.ThrowIfNull): after the call it is not null.
/// </summary>
[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.ReturnValue, AllowMultiple = false)]
internal sealed class NotNullAttribute : Attribute
{
}
