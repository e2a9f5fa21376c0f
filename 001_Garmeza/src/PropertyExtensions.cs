/*
 * Helpers for property definitions: merging one into a list by master id, testing whether an id is
 * set, and turning ids into prefixed string keys and back.
 */
using System.Collections.Generic;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal static class PropertyExtensions
{
    public static void AddOrMerge(this List<PluginWeb_Property> propertyDefinitions, PluginWeb_Property propertyDefinition)
    {
        // Matches on master id only. On a match, the new definition and the existing entry go to
        // CopySharedValues and the new object is not added, so the list keeps one entry per id.
        PluginWeb_Property existingPropertyDefinition = propertyDefinitions.Find(
            candidate => (long)candidate.PropertyDefinitionMasterID == (long)propertyDefinition.PropertyDefinitionMasterID);

        if (existingPropertyDefinition != null)
        {
            PluginWeb_Property.CopySharedValues(propertyDefinition, existingPropertyDefinition);
        }
        else
        {
            propertyDefinitions.Add(propertyDefinition);
        }
    }

    public static bool HasMasterId(this FilePropertyHandler handler)
    {
        // Zero and negative ids count as unset.
        return (long)handler.GetPropertyDefinitionId() > 0L;
    }

    public static bool HasMasterId<T>(this T entity) where T : IContextProvider
    {
        return (long)entity.GetContext() > 0L;
    }

    public static bool HasMasterId(this PluginWeb_Property property)
    {
        return (long)property.PropertyDefinitionMasterID > 0L;
    }

    public static string FormatKey(LongId key)
    {
        return "#!ID:" + key.ToString();
    }

    public static LongId ParseKey(string key)
    {
        LongId parsedKey;
        // Every occurrence of the prefix is removed before parsing. A null key throws from
        // Replace, and an unparsable one returns -1.
        if (LongId.TryParse(key.Replace("#!ID:", string.Empty), out parsedKey))
        {
            return parsedKey;
        }

        Logger.LogDebug("Failed to parse logical key: " + key + ResourceStrings.LookupString(-337366086), null);
        return (LongId)(-1L);
    }
}
