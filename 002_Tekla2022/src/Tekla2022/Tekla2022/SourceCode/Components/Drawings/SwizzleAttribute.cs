using System;

/// <summary>
/// Marks a member that only rearranges the components of a vector or point (such as XY or YX):
/// it is derived from the other members, so serializers and type writers skip it.
/// </summary>
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
public sealed class SwizzleAttribute : Attribute
{
}
