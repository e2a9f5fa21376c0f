/*
 * Picks a concrete record type from a discriminator property in JSON text and deserializes the
 * whole text into it with Json.NET. Parse reads the JSON into a JObject only to fetch that
 * property as a string. It then compares the string, in order, with six values from
 * ResourceStrings and deserializes the original text as the first matching type. Blank input
 * returns null, and an unmatched value throws JsonSerializationException naming it.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

internal class PolymorphicBase
{
    [JsonProperty("type")]
    public string Type
    {
        get
        {
            return this.m_type;
        }

        protected set
        {
            this.m_type = value;
        }
    }

    public static PolymorphicBase Parse(string json)
    {
        if (string.IsNullOrWhiteSpace(json))
        {
            return null;
        }

        // JObject.Parse throws on malformed JSON or a non-object root before any type is chosen.
        string text = JObject.Parse(json)[ResourceStrings.LookupString(-337337780)]?.ToString();
        if (text == ResourceStrings.LookupString(-337312378))
        {
            return JsonConvert.DeserializeObject<KindOneRecord>(json);
        }

        if (text == ResourceStrings.LookupString(-337306085))
        {
            return JsonConvert.DeserializeObject<LineStringGeometry2>(json);
        }

        if (text == ResourceStrings.LookupString(-337306076))
        {
            return JsonConvert.DeserializeObject<LineStringGeometry>(json);
        }

        if (text == ResourceStrings.LookupString(-337311258))
        {
            return JsonConvert.DeserializeObject<MultiPolygonGeometry>(json);
        }

        if (text == ResourceStrings.LookupString(-337306108))
        {
            return JsonConvert.DeserializeObject<Polygon>(json);
        }

        if (text == ResourceStrings.LookupString(-337305998))
        {
            return JsonConvert.DeserializeObject<PolygonGeometry>(json);
        }

        throw new JsonSerializationException(ResourceStrings.LookupString(-337306019) + text);
    }

    private string m_type;
}
