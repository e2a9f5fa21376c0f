/*
 * Returns a new array holding the ResultLoader and KeyParser Json.NET converters on every call.
 */
using Newtonsoft.Json;

internal sealed class JsonConverterProvider
{
    public static JsonConverter[] GetJsonConverters() =>
        new JsonConverter[]
        {
            new ResultLoader(),
            new KeyParser()
        };
}
