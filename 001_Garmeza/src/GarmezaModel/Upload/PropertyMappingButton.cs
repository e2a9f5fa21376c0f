using System.Collections.Generic;
using Calbedex.Plugins.Core.Upload.RPC.Models;

/// <summary>
/// The button that every upload window has (ColumnUploader adds it before the plug-in's own buttons):
/// it opens the property mapping page (PropertyUploadHandler) for the selected files.
/// </summary>
internal sealed class PropertyMappingButton : IWebCustomButtonProvider
{
    public void OnCustomButtonClicked(UploadPluginBase plugin, List<string> selection)
    {
        ImportOptions options = new PropertyUploadHandler(plugin).GetStructure();
        IWebViewHost2 host = plugin.GetContext().RegisterPlugin<ImportOptions>(options);
        plugin.GetContext().LaunchPlugin(host);
    }

    public PluginWeb_CustomButton GetCustomButton()
    {
        return new PluginWeb_CustomButton
        {
            Id = "calbedex-property-mapping",
            Icon = "calbedex-plugin-updatesettings",
            SortPriority = 2,
            Name = "Property mapping",
            Placement = ButtonPlacement.Default
        };
    }
}
