/*
 * Turns plugin configuration JSON text into a settings provider. Blank or whitespace input gives
 * null. Otherwise a new provider is filled by ReadDocument, and any parse error is logged as fatal
 * and swallowed, so the caller still receives the provider, filled only as far as reading got.
 */
using System;
using System.Text.Json;
using System.Collections.Generic;
using Calbedex.Plugins.Core.Validation.VersionValidation;

static partial class JsonConfigReader
{
    /// <summary>
    /// Shared by both Deserialize overloads: comments are skipped and trailing commas are accepted.
    /// </summary>
    static readonly JsonSerializerOptions Options = new JsonSerializerOptions
    {
        ReadCommentHandling = JsonCommentHandling.Skip,
        AllowTrailingCommas = true,
    };

    public static IPluginConfig ParseConfig(string s)
    {
        if (string.IsNullOrWhiteSpace(s))
        {
            return null;
        }
        PluginSettingsProvider manifest = new PluginSettingsProvider();
        LoadInto(manifest, s);
        return manifest;
    }

    /// <summary>
    /// JSON syntax errors and all other failures are logged with different messages. Neither is
    /// rethrown.
    /// </summary>
    static void LoadInto(PluginSettingsProvider settings, string s)
    {
        try
        {
            ReadDocument(settings, s);
        }
        catch (JsonException e)
        {
            Logger.LogFatal(ResourceStrings.LookupString(-337364244), e);
        }
        catch (Exception e)
        {
            Logger.LogFatal(ResourceStrings.LookupString(-337364269), e);
        }
    }

    /// <summary>
    /// Rows without the version entry are skipped, as are rows whose flag is missing or is not a
    /// boolean.
    /// </summary>
    static List<PluginVersionKey> ReadVersionKeys(List<CaseInsensitiveDictionary<string>> rows)
    {
        List<PluginVersionKey> result = new List<PluginVersionKey>();
        foreach (CaseInsensitiveDictionary<string> row in rows)
        {
            if (!row.TryGetValue(ResourceStrings.LookupString(-337365515), out string version))
            {
                continue;
            }
            if (row.TryGetValue(ResourceStrings.LookupString(-337365525), out string applies))
            {
                // Strips quote characters so a quoted flag still parses. For example, 'True'
                // becomes " True ", which trims to True and parses to true.
                applies = applies.Replace('"', ' ').Replace('\'', ' ').Trim();
                if (bool.TryParse(applies, out bool appliesToAll))
                {
                    PluginVersionKey key = new PluginVersionKey(new PluginVersion(version), appliesToAll);
                    result.Add(key);
                }
            }
        }
        return result;
    }

    static T Deserialize<T>(string s)
    {
        return JsonSerializer.Deserialize<T>(s, Options);
    }

    static T Deserialize<T>(JsonElement element)
    {
        return JsonSerializer.Deserialize<T>(element, Options);
    }
}
