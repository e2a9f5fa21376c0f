/*
 * Hands out a new array of the two custom JSON converters on each call.
 */
using Newtonsoft.Json;

internal sealed class JsonConverters {
    public static JsonConverter[] GetConverters() {
        return new JsonConverter[] { new SvFactory(), new SvIdParser() };
    }
}
