/// <summary>
/// Holds a property name, its value and a source name.
/// </summary>
internal sealed class PropertyMappingEntry {
    public string PropertyName;
    public string PropertyValue;
    public string SourceName;
}
