/*
 * Supplies the toolbar button for level mapping and handles its click. A click builds a
 * LevelMappingSync from the plugin and the selected items, gets its ImportOptions, registers them
 * with the plugin context and launches the host that registration returns.
 */
using System.Collections.Generic;
using Calbedex.Plugins.Core.Upload.RPC.Models;

sealed class LayoutRenderer : IWebCustomButtonProvider
{
    public void OnCustomButtonClicked(UploadPluginBase plugin, List<string> items)
    {
        LevelMappingSync sync = new LevelMappingSync(plugin, items);
        ImportOptions options = sync.GetStructure();
        // Registration must come first, because LaunchPlugin needs the host it returns.
        IWebViewHost2 host = plugin.GetContext().RegisterPlugin(options);
        plugin.GetContext().LaunchPlugin(host);
    }

    public PluginWeb_CustomButton GetCustomButton()
    {
        PluginWeb_CustomButton button = new PluginWeb_CustomButton();
        button.Id = ResourceStrings.LookupString(-337319187);
        button.Icon = ResourceStrings.LookupString(-337319176);
        button.Name = MessageCatalog.LevelMapping.ToDisplayText();
        button.SortPriority = 1;
        button.Placement = ButtonPlacement.ToolbarTabTools;
        return button;
    }
}
