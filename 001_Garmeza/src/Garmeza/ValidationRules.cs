using Newtonsoft.Json;

[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
internal sealed class ObjectReference
{
    private string _id;

    [JsonProperty("id", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public string Id
    {
        get
        {
            return _id;
        }
        set => _id = value;
    }

    public string ToJson()
    {
        return JsonConvert.SerializeObject(this, new JsonSerializerSettings());
    }

    public static ObjectReference
        FromJson(string data)
    {
        return JsonConvert
            .DeserializeObject<ObjectReference>(data, new JsonSerializerSettings());
    }
}
