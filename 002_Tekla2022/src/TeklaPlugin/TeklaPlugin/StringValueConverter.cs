/*
 * Base JSON converter for types that are read from and written as strings. Subclasses supply
 * ParseValue, integer tokens are first turned into their decimal text, and an ArgumentException
 * from parsing is rethrown as a serialization error.
 */
using System;
using Newtonsoft.Json;

internal abstract class StringValueConverter<T> : JsonConverter<T>
{
    public override T ReadJson(JsonReader reader, Type objectType, T existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        string value;
        if (reader.Value is int || reader.Value is long)
        {
            value = reader.Value.ToString();
        }
        else
        {
            // Any other token, such as a float, a boolean or null, yields a null string that is
            // still passed to ParseValue.
            string text = reader.Value as string;
            value = text;
        }

        try
        {
            T result = ParseValue(value);
            return result;
        }
        catch (ArgumentException exception)
        {
            throw new JsonSerializationException(exception.Message, exception);
        }
    }

    public override void WriteJson(JsonWriter writer, T value, JsonSerializer serializer)
    {
        // Values are written with ToString(), so ParseValue must accept that form for a value to
        // round-trip.
        writer.WriteValue(value.ToString());
    }

    internal abstract T ParseValue(string value);
}
