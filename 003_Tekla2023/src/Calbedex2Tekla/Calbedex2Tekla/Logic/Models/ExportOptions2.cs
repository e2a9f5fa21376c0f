/// <summary>
/// Export-side copy of a source model view's descriptor fields, plus a label and an enabled flag.
/// FromSourceInfo copies each field across, reuses the source path as the display path, and derives
/// the item count by parsing the items text.
/// </summary>
public sealed class ExportOptions2 : FileDescriptorBase
{
    private string label;
    /// <summary>
    /// FromSourceInfo never sets this, so a new instance stays disabled until SetEnabled is called.
    /// </summary>
    private bool enabled;

    public static ExportOptions2 FromSourceInfo(BuildingModelView source)
    {
        ExportOptions2 options = new ExportOptions2();
        options.SetId(source.GetId());
        options.SetName(source.GetName());
        options.SetPath(source.GetPath());
        options.SetVersion(source.GetVersion());
        options.SetCategory(source.GetCategory());
        options.SetItemsText(source.GetItemsText());
        options.SetDate(source.GetDate());
        options.SetLabel(source.GetLabel());
        options.SetDisplayPath(source.GetPath());
        options.SetItemCount(UploadSettingsDocument.ParseItemCount(source.GetItemsText()));
        return options;
    }

    public string GetLabel()
    {
        return label;
    }

    public void SetLabel(string value)
    {
        label = value;
    }

    public bool IsEnabled()
    {
        return enabled;
    }

    public void SetEnabled(bool value)
    {
        enabled = value;
    }
}
