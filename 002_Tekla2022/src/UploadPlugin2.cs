/*
 * Supplies a sidebar project button whose click uploads the settings store's current selection.
 */
using System.Collections.Generic;

internal sealed class UploadPlugin2 : ICustomButtonSource
{
    public static void ProcessUpload(UploadPluginBase plugin, ItemSelection selection)
    {
        // The request is built from the plugin and selection and registered as commands with the
        // plugin's service host; the client that call returns is then passed to Register so it can
        // be shown.
        BasepointService context = new BasepointService(plugin, selection);
        DrawingRequest job = context.CreateRequest();
        IServiceClient operation = plugin.GetServiceHost().RegisterCommands<DrawingRequest>(job);
        plugin.GetServiceHost().Register(operation);
    }

    public void ApplyButtonFilter(UploadPluginBase plugin, List<string> args)
    {
        ProcessUpload(plugin, plugin.GetSettingsStore().CurrentSelection);
    }

    public Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_CustomButton GetCustomButton()
    {
        return new Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_CustomButton
        {
            Id = StringPool.GetString(744366429),
            Icon = StringPool.GetString(744366405),
            Name = CommandFactory.Texts.ExportButtonName(),
            Placement = ButtonPlacement.SidebarProject,
            SortPriority = 5
        };
    }
}
