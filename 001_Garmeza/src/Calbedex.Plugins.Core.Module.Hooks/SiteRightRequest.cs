using Newtonsoft.Json;
using System.CodeDom.Compiler;

[GeneratedCode("NJsonSchema", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
internal sealed class SiteRightRequest
{
    private string id;

    private string siteRightId;

    [JsonProperty("id", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public string Id
    {
        get
        {
            return this.id;
        }

        set
        {
            this.id = value;
        }
    }

    [JsonProperty("siteRightId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string SiteRightId
    {
        get
        {
            return this.siteRightId;
        }

        set
        {
            this.siteRightId = value;
        }
    }

    public string ToJson()
    {
        return JsonConvert.SerializeObject(this, new JsonSerializerSettings());
    }

    public static SiteRightRequest FromJson(string json)
    {
        return JsonConvert.DeserializeObject<SiteRightRequest>(json, new JsonSerializerSettings());
    }
}
