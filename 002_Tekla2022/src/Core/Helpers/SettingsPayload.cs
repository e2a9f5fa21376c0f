using System.CodeDom.Compiler;
using Newtonsoft.Json;

[GeneratedCode("NJsonSchema", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
internal sealed class SettingsPayload
{
  private string tenderId;

  [JsonProperty("obfuscatedTenderId", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
  public string TenderId
  {
    get
    {
      return tenderId;
    }
    set
    {
      tenderId = value;
    }
  }

  public string ToJson()
  {
    return JsonConvert.SerializeObject(this, new JsonSerializerSettings());
  }

  public static SettingsPayload FromJson(string data)
  {
    return JsonConvert.DeserializeObject<SettingsPayload>(data, new JsonSerializerSettings());
  }
}
