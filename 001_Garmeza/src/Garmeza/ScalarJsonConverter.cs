/*
 * Json.NET converter base for types read and written as scalar text. ReadJson turns integer or
 * string tokens into text and passes it to the subclass parser, rethrowing any ArgumentException
 * as JsonSerializationException. WriteJson writes value.ToString().
 */
using System;
using Newtonsoft.Json;

internal abstract class ScalarJsonConverter<T> : JsonConverter<T>
{
    internal abstract T ParseValue(string text);

    public override T ReadJson(JsonReader reader, Type objectType, T existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        string text;
        // Json.NET reports integer tokens as long, and the int check also covers an int value.
        // Either is formatted to digits, so 42 reaches ParseValue as "42".
        if (reader.Value is int || reader.Value is long)
        {
            text = reader.Value.ToString();
        }
        else
        {
            // Any other token, such as a float, a bool or null, gives null text here, and
            // ParseValue receives that null.
            text = reader.Value as string;
        }

        try
        {
            return ParseValue(text);
        }
        catch (ArgumentException ex)
        {
            throw new JsonSerializationException(ex.Message, ex);
        }
    }

    public override void WriteJson(JsonWriter writer, T value, JsonSerializer serializer)
    {
        writer.WriteValue(value.ToString());
    }
}
