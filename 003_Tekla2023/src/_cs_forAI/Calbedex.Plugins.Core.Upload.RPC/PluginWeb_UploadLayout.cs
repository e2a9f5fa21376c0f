/*
 * Describes the upload view: its extra columns, extra buttons and flags for the splash screen,
 * views and view slider. The flags are plain stored values with no logic.
 */
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
    internal class PluginWeb_UploadLayout
    {
        /// <summary>
        /// Both lists start empty, so callers can add columns or buttons without a null check.
        /// Replacing a list through its setter can still bring null back.
        /// </summary>
        List<PluginWeb_CustomColumn> customColumns = new List<PluginWeb_CustomColumn>();
        List<PluginWeb_CustomButton> customButtons = new List<PluginWeb_CustomButton>();
        private bool showSplashScreen;
        private bool displayViews;
        private bool displayViewSlider;
        public List<PluginWeb_CustomColumn> CustomColumns { get => customColumns; set => customColumns = value; }
        public List<PluginWeb_CustomButton> CustomButtons { get => customButtons; set => customButtons = value; }
        public bool ShowSplashScreen { get => showSplashScreen; set => showSplashScreen = value; }
        public bool DisplayViews { get => displayViews; set => displayViews = value; }
        public bool DisplayViewSlider { get => displayViewSlider; set => displayViewSlider = value; }
    }
}
