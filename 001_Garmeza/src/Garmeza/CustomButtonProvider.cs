/*
 * Supplies the import button for the upload plugin. When the button is clicked, it builds import
 * options from the plugin's upload data and gives them the plugin's window-close request as a
 * callback. It then registers the options with the plugin context as a web view host and launches
 * that host.
 */
using System.Collections.Generic;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal sealed class CustomButtonProvider : IWebCustomButtonProvider
{
    public void OnCustomButtonClicked(UploadPluginBase plugin, List<string> selection)
    {
        var dataProvider = new UploadDataProvider(plugin);
        ImportOptions options = dataProvider.GetStructure();
        // The callback is set before registration, so the options object passed to RegisterPlugin
        // already carries it.
        options.SetCallback(plugin.RequestWindowClose);
        IWebViewHost2 host = plugin.GetContext().RegisterPlugin<ImportOptions>(options);
        plugin.GetContext().LaunchPlugin(host);
    }

    public PluginWeb_CustomButton GetCustomButton()
    {
        return new PluginWeb_CustomButton
        {
            Id = ResourceStrings.LookupString(-337319239),
            Icon = ResourceStrings.LookupString(-337319263),
            SortPriority = 3,
            Name = MessageCatalog.ImportButtonLabel.GetText(),
            Placement = ButtonPlacement.Default
        };
    }
}
