using System;
using Newtonsoft.Json;

[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
internal sealed class ErrorReport
{
    [JsonProperty("clientType", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public string ClientType { get; set; }

    [JsonProperty("clientVersion", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public string ClientVersion { get; set; }

    [JsonProperty("failedRequestPath", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public string FailedRequestPath { get; set; }

    [JsonProperty("failedRequestQueryString", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string FailedRequestQueryString { get; set; }

    [JsonProperty("reason", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string Reason { get; set; }

    [JsonProperty("creationTimeUTC", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public DateTimeOffset CreationTimeUtc { get; set; }

    public string ToJson()
    {
        return JsonConvert.SerializeObject(this, new JsonSerializerSettings());
    }

    public static ErrorReport FromJson(string data)
    {
        return JsonConvert.DeserializeObject<ErrorReport>(data, new JsonSerializerSettings());
    }
}
