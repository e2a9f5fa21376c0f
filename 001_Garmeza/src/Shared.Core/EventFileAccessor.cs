/*
 * Extension methods that turn build properties, or record stamps matched to project entries, into
 * PluginWeb_Property lists.
 */
using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal static class PropertyConversions
{
    public static List<PluginWeb_Property> ToPluginWebProperties(this List<BuildProperty> properties)
    {
        // Each property is passed to From as both of its arguments.
        return properties.ConvertAll<PluginWeb_Property>((BuildProperty property) => PluginWeb_Property.From(property, property));
    }

    public static List<PluginWeb_Property>? ToPluginWebProperties(this List<IProjectEntry> entries, List<IRecordStamp>? stamps)
    {
        // Null stamps give null. Each stamp pairs with the first entry whose context matches when
        // compared as long, or with null when none matches, so the output follows the order and
        // count of the stamps.
        return stamps?.ConvertAll<PluginWeb_Property>((IRecordStamp stamp) => PluginWeb_Property.From(entries.FirstOrDefault((IProjectEntry filter) => (long)filter.GetContext() == (long)stamp.GetContext()), stamp));
    }
}
