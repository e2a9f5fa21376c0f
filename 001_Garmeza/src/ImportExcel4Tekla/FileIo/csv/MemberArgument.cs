/// <summary>
/// Mutable argument or member description; IsEmitted starts true and writers may clear it.
/// </summary>
internal sealed class MemberArgument {
    public string Name;
    public FieldDescriptor ValueType;
    public string DefaultValue;
    public bool IsParams;
    public bool IsOptional;
    public object Value;
    public bool IsEmitted = true;
    public MemberArgument() {
    }
}
