/// <summary>
/// The value of a list metadata: the chosen entry's key and its shown value
/// (see ParameterValue.ListValue and KeyValueMapping).
/// </summary>
internal sealed class ListSelection
{
    public string Key { get; set; }

    public string Value { get; set; }
}
