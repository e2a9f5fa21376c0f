using System;
using System.Collections.Generic;
using System.Text.Json;
using Calbedex.Plugins.Core.Client.Shared.Models;

static partial class JsonConfigReader
{
    /// <summary>
    /// Reads the plugin configuration document into the settings: every plain member (text, number, true/false)
    /// becomes a configuration value under its name; a member named after a CAD program (e.g. "Tekla") holds the
    /// rows of that program's plugin versions ({ version, updateAvailable }), read with ReadVersionKeys.
    /// </summary>
    static void ReadDocument(PluginSettingsProvider settings, string s)
    {
        CaseInsensitiveDictionary<string> values = settings.GetValues() ?? new CaseInsensitiveDictionary<string>();
        Dictionary<CadProgram, List<PluginVersionKey>> programs = settings.GetProgramPlugins() ?? new Dictionary<CadProgram, List<PluginVersionKey>>();
        using (JsonDocument document = JsonDocument.Parse(s, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }))
        {
            if (document.RootElement.ValueKind != JsonValueKind.Object)
            {
                return;
            }
            foreach (JsonProperty property in document.RootElement.EnumerateObject())
            {
                switch (property.Value.ValueKind)
                {
                    case JsonValueKind.String:
                        values[property.Name] = property.Value.GetString();
                        break;
                    case JsonValueKind.Number:
                    case JsonValueKind.True:
                    case JsonValueKind.False:
                        values[property.Name] = property.Value.GetRawText();
                        break;
                    case JsonValueKind.Array:
                        if (Enum.TryParse(property.Name, true, out CadProgram program) && program != CadProgram.Unknown)
                        {
                            programs[program] = ReadVersionKeys(ReadRows(property.Value));
                        }
                        break;
                }
            }
        }
        settings.SetValues(values);
        settings.SetProgramPlugins(programs);
    }

    static List<CaseInsensitiveDictionary<string>> ReadRows(JsonElement array)
    {
        List<CaseInsensitiveDictionary<string>> rows = new List<CaseInsensitiveDictionary<string>>();
        foreach (JsonElement item in array.EnumerateArray())
        {
            if (item.ValueKind != JsonValueKind.Object)
            {
                continue;
            }
            CaseInsensitiveDictionary<string> row = new CaseInsensitiveDictionary<string>();
            foreach (JsonProperty cell in item.EnumerateObject())
            {
                row[cell.Name] = cell.Value.ValueKind == JsonValueKind.String ? cell.Value.GetString() : cell.Value.GetRawText();
            }
            rows.Add(row);
        }
        return rows;
    }
}
