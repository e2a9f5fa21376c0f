using Calbedex.Plugins.Core.Config;

namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
    /// <summary>
    /// UI properties for the export tab in the upload dialog
    /// </summary>
    internal class PluginWeb_UploadExportSettings
    {
        /// <summary>
        /// Gets or sets a message to display in the Export tab log area.
        /// </summary>
        public string LogMessage { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether show the checkbox for enabling or disabling model view filters.
        /// </summary>
        public bool DisplayViews { get; set; }

        /// <summary>
        /// Extracts the user settings that were used to generate the UI, and persists them for next time
        /// </summary>
        public void HandleSettings()
        {
            UserConfig.SetProperty(x => x.ShowViewsInUI, DisplayViews);
        }
    }
}
