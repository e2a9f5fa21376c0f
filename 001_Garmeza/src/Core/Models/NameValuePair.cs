/// <summary>
/// Mutable string key and value pair.
/// </summary>
internal sealed class NameValuePair {
    public string Key;
    public string Value;
}
