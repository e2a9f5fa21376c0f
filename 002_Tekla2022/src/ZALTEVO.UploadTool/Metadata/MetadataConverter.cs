/*
 * Parses plugin configuration JSON into a PluginConfigReader and reads per-version boolean flags;
 * the shared serializer options skip comments and allow trailing commas.
 */
using System;
using System.Collections.Generic;
using Calbedex.Plugins.Core.Validation.VersionValidation;
using JsonElement = System.Text.Json.JsonElement;

internal static partial class JsonHelper
{
    private static readonly System.Text.Json.JsonSerializerOptions JsonOptions = new System.Text.Json.JsonSerializerOptions
    {
        ReadCommentHandling = System.Text.Json.JsonCommentHandling.Skip,
        AllowTrailingCommas = true,
    };

    public static IPluginConfigReader ParseDocument(string json)
    {
        // Blank or whitespace input gives null. Any other input gives a reader, even when parsing
        // fails, because Populate logs the failure and does not rethrow.
        if (string.IsNullOrWhiteSpace(json))
        {
            return null;
        }

        var reader = new PluginConfigReader();
        Populate(reader, json);
        return reader;
    }

    private static void Populate(PluginConfigReader reader, string json)
    {
        // JSON syntax errors and all other failures are logged under separate fatal messages.
        try
        {
            ReadConfiguration(reader, json);
        }
        catch (System.Text.Json.JsonException ex)
        {
            Logger.LogFatal(StringPool.GetString(744419790), ex);
        }
        catch (Exception ex)
        {
            Logger.LogFatal(StringPool.GetString(744419825), ex);
        }
    }

    private static List<ProgramLayer> ReadVersionFlags(List<ValueEqualityDictionary<string>> entries)
    {
        var result = new List<ProgramLayer>();
        foreach (var entry in entries)
        {
            // Entries without a version key are skipped, as are entries whose value is missing or
            // is not a boolean.
            if (!entry.TryGetValue(StringPool.GetString(744423127), out var version))
            {
                continue;
            }

            if (entry.TryGetValue(StringPool.GetString(744423113), out var value))
            {
                // Quotes become spaces and are then trimmed, so a value written as "true" or
                // 'False' still parses; bool.TryParse ignores case.
                value = value.Replace('"', ' ').Replace('\'', ' ').Trim();
                if (bool.TryParse(value, out var flag))
                {
                    result.Add(new ProgramLayer(new PluginVersion(version), flag));
                }
            }
        }

        return result;
    }

    private static T Deserialize<T>(string json)
    {
        return System.Text.Json.JsonSerializer.Deserialize<T>(json, JsonOptions);
    }

    private static T Deserialize<T>(JsonElement element)
    {
        return System.Text.Json.JsonSerializer.Deserialize<T>(element, JsonOptions);
    }
}
