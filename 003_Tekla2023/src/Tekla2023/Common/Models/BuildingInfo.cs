/// <summary>
/// Holds an endpoint, client id and client secret in private fields, reached only through get/set
/// method pairs, with no validation and null until set.
/// </summary>
public sealed class BuildingInfo
{
	private string endpoint;
	private string clientId;
	private string clientSecret;

	public string GetEndpoint() => this.endpoint;

	public void SetEndpoint(string value) => this.endpoint = value;

	public string GetClientId() => this.clientId;

	public void SetClientId(string value) => this.clientId = value;

	public string GetClientSecret() => this.clientSecret;

	public void SetClientSecret(string value) => this.clientSecret = value;
}
