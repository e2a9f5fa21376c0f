/*
 * Carries export options for the upload view; HandleSettings stores only DisplayViews, as the
 * user's ShowViewsInUI setting, and leaves LogMessage aside.
 */
using Calbedex.Plugins.Core.Config;

namespace Calbedex.Plugins.Core.Upload.RPC.Models;

internal class PluginWeb_UploadExportSettings
{
    private string _logMessage;

    private bool _displayViews;

    public string LogMessage { get => this._logMessage; set => this._logMessage = value; }

    public bool DisplayViews { get => this._displayViews; set => this._displayViews = value; }

    public void HandleSettings()
    {
        UserConfig.SetProperty(user => user.ShowViewsInUI, DisplayViews);
    }
}
