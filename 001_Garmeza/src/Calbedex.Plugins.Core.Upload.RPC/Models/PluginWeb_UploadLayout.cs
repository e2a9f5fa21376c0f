using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
    internal class PluginWeb_UploadLayout
    {
        public List<PluginWeb_CustomColumn> CustomColumns { get; set; } = new List<PluginWeb_CustomColumn>();

        public List<PluginWeb_CustomButton> CustomButtons { get; set; } = new List<PluginWeb_CustomButton>();

        public bool ShowSplashScreen { get; set; }

        public bool DisplayViews { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to display the view slider in UI
        /// </summary>
        public bool DisplayViewSlider { get; set; }
    }
}
