using System.CodeDom.Compiler;
using Newtonsoft.Json;

[GeneratedCode("NJsonSchema", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
internal sealed class TenderPayload
{
    private string _tenderId;

    [JsonProperty("obfuscatedTenderId", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public string TenderId
    {
        get { return _tenderId; }
        set { _tenderId = value; }
    }

    public string ToJson()
    {
        return JsonConvert.SerializeObject(this, new JsonSerializerSettings());
    }

    public static TenderPayload FromJson(string data)
    {
        return JsonConvert.DeserializeObject<TenderPayload>(data, new JsonSerializerSettings());
    }
}
