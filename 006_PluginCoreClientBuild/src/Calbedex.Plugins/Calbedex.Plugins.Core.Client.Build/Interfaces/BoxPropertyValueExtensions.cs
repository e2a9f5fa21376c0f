/*
 * Turns a box property value into one string: date ticks if set, else the list item's value, else
 * the string value.
 */
namespace Calbedex.Plugins.Core.Client.Build.Interfaces
{
    public static class BoxPropertyValueExtensions
    {
        public static string GetPropertyValueAsString(this IBoxPropertyValue property)
        {
            return property.GetDateValue()?.Ticks.ToString() ?? property.GetListValue()?.Value ?? property.GetStringValue();
        }
    }
}
