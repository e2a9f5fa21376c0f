using System;
using System.Reflection;

internal static class EnumExtensions
{
    /// <summary>
    /// Gets the label attached to an enum value.
    /// </summary>
    /// <param name="value">The enum value.</param>
    /// <returns>The label of the value.</returns>
    public static string GetLabel(this Enum value)
    {
        Type type = value.GetType();
        return type.GetMember(value.ToString())[0].GetCustomAttribute<LabelAttribute>().Label;
    }
}
