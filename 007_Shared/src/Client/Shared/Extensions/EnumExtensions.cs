/*
 * Gives an enum value a readable label: the DisplayName attribute text on the member named by the
 * value, or else the value's own name.
 */
using System;
using System.Reflection;
using Calbedex.Plugins.Core.Client.Shared.Attributes;

namespace Calbedex.Plugins.Core.Client.Shared.Extensions
{
    public static class EnumExtensions
    {
        public static string GetDisplayName(this Enum enumValue)
        {
            return enumValue.GetType().GetMember(enumValue.ToString()) [0].GetCustomAttribute<DisplayNameAttribute>()?.DisplayName ?? enumValue.ToString();
        }
    }
}
