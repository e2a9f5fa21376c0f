/// <summary>
/// Mutable string key and value pair, returned and keyed by ILogSink.
/// </summary>
internal sealed class NamedPair {
    public string Key;
    public string Value;
}
