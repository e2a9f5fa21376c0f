/*
 * Extension helpers for plugin upload models: merging a property into a list keyed by its
 * definition master ID, positive-ID checks for files, project-scoped items and properties, and a
 * prefixed string form of LongId with its parser. ErrorFactory maps a numeric error code to a
 * typed ContextException. ParsePrefixed reads back what ToPrefixedString writes, and it returns -1
 * on failure, which is not a positive ID.
 */
using System;
using System.Collections.Generic;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal static class PropertyExtensions
{
    public static void AddOrMergeProperty(this List<PluginWeb_Property> properties, PluginWeb_Property property)
    {
        // Find returns only the first match, so if the list already holds duplicates for this
        // master ID, only the earliest one is passed to CopySharedValues, and the incoming
        // property is not added.
        var existing = properties.Find(p => (long)p.PropertyDefinitionMasterID == (long)property.PropertyDefinitionMasterID);
        if (existing != null)
        {
            PluginWeb_Property.CopySharedValues(property, existing);
            return;
        }

        properties.Add(property);
    }

    public static bool HasPositiveId(this FilePluginBase file)
    {
        // Zero and negative IDs both give false.
        return (long)file.GetId() > 0L;
    }

    public static bool HasPositiveId<T>(this T item) where T : IProjectIdProvider
    {
        return (long)item.GetProjectId() > 0L;
    }

    public static bool HasPositiveMasterId(this PluginWeb_Property property)
    {
        return (long)property.PropertyDefinitionMasterID > 0L;
    }

    public static string ToPrefixedString(LongId id)
    {
        return StringPool.GetString(744373799) + id.ToString();
    }

    public static LongId ParsePrefixed(string value)
    {
        // Replace removes every occurrence of the prefix, not only a leading one, and a value with
        // no prefix is parsed as it is.
        if (LongId.TryParse(value.Replace(StringPool.GetString(744373799), string.Empty), out var id))
        {
            return id;
        }

        Logger.LogInfo(StringPool.GetString(744373852) + value + StringPool.GetString(744421528), null);
        return (LongId)(-1L);
    }
}

internal static class ErrorFactory
{
    public static ContextException Create(int code, string source, string detail, string context)
    {
        // Enum.TryParse accepts any numeric string, so a code with no defined member still passes
        // this check and falls to the default branch; either way the result is null, not an
        // exception.
        if (!Enum.TryParse<ErrorCode>(code.ToString(), out var errorCode))
        {
            return null;
        }

        string message = string.Format(StringPool.GetString(744451457), code, source, detail, context);
        switch (errorCode)
        {
            case ErrorCode.AccessViolation:
                return new LabelDefaults(message);
            case ErrorCode.MissingDll:
                return new MissingDllException(message);
            case ErrorCode.ExportAborted:
                return new DefaultSettings(message);
            case ErrorCode.Timeout:
                return new EndpointSettings(message);
            case ErrorCode.OutOfMemoryException:
                return new RouteSettings(message);
            case ErrorCode.FaultyOrNoTextureMesh:
                return new TextureMeshException(message);
            case ErrorCode.PasswordProtection:
                return new PasswordProtectionException(message);
            case ErrorCode.AesDescription:
                return new DefaultProvider(message);
            default:
                return null;
        }
    }
}
