/// <summary>
/// Immutable pair of prefix and local name: the private setters run only from the constructor, and
/// ToString joins both parts with a fixed looked-up separator, with null parts becoming empty text.
/// </summary>
public sealed class QualifiedName {
    private string prefix;
    private string localName;
    public QualifiedName(string prefix, string localName) {
        SetPrefix(prefix);
        SetLocalName(localName);
    }
    public string GetPrefix() {
        return prefix;
    }
    private void SetPrefix(string value) {
        prefix = value;
    }
    public string GetLocalName() {
        return localName;
    }
    private void SetLocalName(string value) {
        localName = value;
    }
    public override string ToString() {
        return GetPrefix() + ResourceStrings.LookupString(-337320316) + GetLocalName();
    }
}
