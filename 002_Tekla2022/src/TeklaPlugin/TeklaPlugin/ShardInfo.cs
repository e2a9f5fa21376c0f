using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.CodeDom.Compiler;

[GeneratedCodeAttribute("NJsonSchema", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
internal class ShardInfo
{
    private string shardId;
    private string name;
    private string serviceBaseUrl;
    private string webClientBaseUrl;
    private string version;
    private BuildRole shardType;
    private bool isUnavailable;

    [JsonProperty("shardId", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public string ShardId
    {
        get
        {
            return this.shardId;
        }
        set => this.shardId = value;
    }

    [JsonProperty("name", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public string Name
    {
        get
        {
            return this.name;
        }
        set => this.name = value;
    }

    [JsonProperty("serviceBaseUrl", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public string ServiceBaseUrl
    {
        get
        {
            return this.serviceBaseUrl;
        }
        set => this.serviceBaseUrl = value;
    }

    [JsonProperty("webClientBaseUrl", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public string WebClientBaseUrl
    {
        get
        {
            return this.webClientBaseUrl;
        }
        set => this.webClientBaseUrl = value;
    }

    [JsonProperty("version", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public string Version
    {
        get
        {
            return this.version;
        }
        set => this.version = value;
    }

    [JsonProperty("shardType", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    [JsonConverter(typeof(StringEnumConverter))]
    public BuildRole ShardType
    {
        get
        {
            return this.shardType;
        }
        set => this.shardType = value;
    }

    [JsonProperty("isUnavailable", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public bool IsUnavailable
    {
        get
        {
            return this.isUnavailable;
        }
        set => this.isUnavailable = value;
    }

    public string ToJson()
    {
        ShardInfo shardInfo = this;
        return JsonConvert.SerializeObject(shardInfo, new JsonSerializerSettings());
    }

    public static ShardInfo FromJson(string json)
    {
        return JsonConvert.DeserializeObject<ShardInfo>(json, new JsonSerializerSettings());
    }
}
