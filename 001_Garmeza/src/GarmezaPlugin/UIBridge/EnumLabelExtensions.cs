using System;
using System.ComponentModel;
using System.Reflection;

/// <summary>
/// A collection of extension methods. 
/// </summary>
internal static class EnumLabelExtensions
{
    /// <summary>
    /// Return the Description attribute of an enum instance. 
    /// </summary>
    public static string GetDescription(this Enum value)
    {
        return value.GetType()
            .GetMember(value.ToString())[0]
            .GetCustomAttribute<DescriptionAttribute>().Description;
    }
}
