/// <summary>
/// Connection settings: base URL, access and refresh tokens, options and logger.
/// </summary>
internal sealed class ConnectionInfo {
    public string BaseUrl;
    public string AccessToken;
    public string RefreshToken;
    public CadViewState Options;
    public PropertyDraft2 Logger;
}
