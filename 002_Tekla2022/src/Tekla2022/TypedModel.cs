/*
 * Picks the concrete model class for a JSON text by reading one discriminator property, then
 * deserializes the whole text as that class. Type maps the JSON "type" field onto the resulting
 * object, and only subclasses can set it in code.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
/// <summary>
/// Represents Comment location model type.
/// </summary>
internal class TypedModel
{
    private string type;
    /// <summary>
    /// Gets the comment location model type.
    /// </summary>
    [JsonProperty("type")]
    public string Type
    {
        get
        {
            return type;
        }
        protected set
        {
            type = value;
        }
    }
    /// <summary>
    /// Converts given json to comment location model.
    /// </summary>
    /// <param name="serializedJson">Json.</param>
    public static TypedModel Deserialize(string serializedJson)
    {
        // Null, empty or whitespace input yields null rather than an exception, so callers must
        // handle a null model.
        if (string.IsNullOrWhiteSpace(serializedJson))
        {
            return null;
        }
        // JObject.Parse throws on malformed JSON or a non-object root. A missing property leaves
        // text null, which matches no case below.
        string text = JObject.Parse(serializedJson)[StringPool.GetString(744384878)]?.ToString();
        // Comparisons are exact, case-sensitive string equality checked in order, and the first
        // match decides the class.
        if (text == StringPool.GetString(744476409))
        {
            return JsonConvert.DeserializeObject<GeoPosition>(serializedJson);
        }
        if (text == StringPool.GetString(744478026))
        {
            return JsonConvert.DeserializeObject<LegacyCommentModel>(serializedJson);
        }
        if (text == StringPool.GetString(744478043))
        {
            return JsonConvert.DeserializeObject<GeoCoordinates>(serializedJson);
        }
        if (text == StringPool.GetString(744473369))
        {
            return JsonConvert.DeserializeObject<PolygonGeometry2>(serializedJson);
        }
        if (text == StringPool.GetString(744478075))
        {
            return JsonConvert.DeserializeObject<ShapeModel>(serializedJson);
        }
        if (text == StringPool.GetString(744478053))
        {
            return JsonConvert.DeserializeObject<GeoJsonPolygon>(serializedJson);
        }
        // Unknown or missing values throw, with the value appended to the message; a missing value
        // appends nothing.
        throw new JsonSerializationException(StringPool.GetString(744478096) + text);
    }
}
