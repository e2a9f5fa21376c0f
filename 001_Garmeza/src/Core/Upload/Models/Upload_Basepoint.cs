public sealed class PluginLabelData : Calbedex.Plugins.Core.Shared.Models.Plugin_AbstractData
{
    private string? label;
    private string? value;
    public string? GetLabel()
    {
        return this.label;
    }

    public void SetLabel(string label)
    {
        this.label = label;
    }

    public string? GetValue()
    {
        return this.value;
    }

    public void SetValue(string value)
    {
        this.value = value;
    }
}
