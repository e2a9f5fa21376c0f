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
            var value = this.shardId;
            return value;
        }
        set => this.shardId = value;
    }

    [JsonProperty("name", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public string Name
    {
        get
        {
            var value = this.name;
            return value;
        }
        set => this.name = value;
    }

    [JsonProperty("serviceBaseUrl", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public string ServiceBaseUrl
    {
        get
        {
            var value = this.serviceBaseUrl;
            return value;
        }
        set => this.serviceBaseUrl = value;
    }

    [JsonProperty("webClientBaseUrl", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public string WebClientBaseUrl
    {
        get
        {
            var value = this.webClientBaseUrl;
            return value;
        }
        set => this.webClientBaseUrl = value;
    }

    [JsonProperty("version", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public string Version
    {
        get
        {
            var value = this.version;
            return value;
        }
        set => this.version = value;
    }

    [JsonProperty("shardType", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    [JsonConverter(typeof(StringEnumConverter))]
    public BuildRole ShardType
    {
        get
        {
            var value = this.shardType;
            return value;
        }
        set => this.shardType = value;
    }

    [JsonProperty("isUnavailable", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public bool IsUnavailable
    {
        get
        {
            var value = this.isUnavailable;
            return value;
        }
        set => this.isUnavailable = value;
    }

    public string ToJson()
    {
        ShardInfo shardInfo = this;
        string json = JsonConvert.SerializeObject(shardInfo, new JsonSerializerSettings());
        return json;
    }

    public static ShardInfo FromJson(string json)
    {
        ShardInfo result = JsonConvert.DeserializeObject<ShardInfo>(json, new JsonSerializerSettings());
        return result;
    }
}
