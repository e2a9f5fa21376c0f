#pragma warning disable 1591

using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
internal sealed class ServiceDescriptor
{
    private string _shardId;
    private string _name;
    private string _serviceBaseUrl;
    private string _webClientBaseUrl;
    private string _version;
    private BuildRole _shardType;
    private bool _isUnavailable;

    [JsonProperty("shardId", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public string ShardId
    {
        get
        {
            return _shardId;
        }
    
        set
        {
            _shardId = value;
        }
    }

    [JsonProperty("name", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public string Name
    {
        get
        {
            return _name;
        }
    
        set
        {
            _name = value;
        }
    }

    [JsonProperty("serviceBaseUrl", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public string ServiceBaseUrl
    {
        get
        {
            return _serviceBaseUrl;
        }
    
        set
        {
            _serviceBaseUrl = value;
        }
    }

    [JsonProperty("webClientBaseUrl", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public string WebClientBaseUrl
    {
        get
        {
            return _webClientBaseUrl;
        }
    
        set
        {
            _webClientBaseUrl = value;
        }
    }

    [JsonProperty("version", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public string Version
    {
        get
        {
            return _version;
        }
    
        set
        {
            _version = value;
        }
    }

    [JsonProperty("shardType", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    [JsonConverter(typeof(StringEnumConverter))]
    public BuildRole ShardType
    {
        get
        {
            return _shardType;
        }
    
        set
        {
            _shardType = value;
        }
    }

    [JsonProperty("isUnavailable", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public bool IsUnavailable
    {
        get
        {
            return _isUnavailable;
        }
    
        set
        {
            _isUnavailable = value;
        }
    }

    public string ToJson() 
    {
        var _bindings = this;
        return JsonConvert.SerializeObject(_bindings, new JsonSerializerSettings());
    }

    public static ServiceDescriptor FromJson(string data)
    {
        return JsonConvert.DeserializeObject<ServiceDescriptor>(data, new JsonSerializerSettings());
    }
}
#pragma warning restore 1591
