/*
 * Supplies a web custom button that, when clicked, builds a plugin structure from the upload and
 * its state's tracker. It then registers that structure for ImportOptions in the upload context
 * and launches it.
 */
using System.Collections.Generic;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal sealed class CustomButtonRegistration : IWebCustomButtonProvider
{
    public static void Register(UploadPluginBase upload, SelectionTracker progressHandler)
    {
        var modelTask = new BasepointPluginCommands(upload, progressHandler);
        var task = modelTask.GetStructure();
        // Registration must come first, because LaunchPlugin takes the perspective that
        // RegisterPlugin returns.
        var perspective = upload.GetContext().RegisterPlugin<ImportOptions>(task);
        upload.GetContext().LaunchPlugin(perspective);
    }

    public void OnCustomButtonClicked(UploadPluginBase upload, List<string> attachmentPaths)
    {
        Register(upload, upload.GetUploadState2().Tracker);
    }

    public PluginWeb_CustomButton GetCustomButton()
    {
        return new PluginWeb_CustomButton
        {
            Id = "c7d2d3b0-1724-44f6-a7ab-486f9394c482",
            Icon = "calbedex-plugin-updatesettings",
            SortPriority = 5,
            Name = MessageCatalog.Instance.ZSCalbedex_Reset_3d_settings(),
            Placement = ButtonPlacement.Default
        };
    }
}
