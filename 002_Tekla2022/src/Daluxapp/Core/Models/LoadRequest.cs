/// <summary>
/// Plain data for one load request; IsEnabled starts true and the other flags start false.
/// </summary>
internal sealed class LoadRequest
{
    public string Label;
    public FieldDescriptor Context;
    public string Location;
    public bool IsReadOnly;
    public bool IsForced;
    public object Payload;
    public bool IsEnabled = true;
}
