/*
 * Describes how the upload view is laid out: custom columns and buttons, plus flags for a splash
 * screen, views and a view slider.
 */
using System.Collections.Generic;
using Calbedex.Plugins.Core.Upload.RPC.Models;

namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
	internal class PluginWeb_UploadLayout
    {
        /// <summary>
        /// Both lists start empty rather than null, so callers can add to them straight away,
        /// though a setter can still replace them with null.
        /// </summary>
        private List<PluginWeb_CustomColumn> _customColumns = new List<PluginWeb_CustomColumn>();
        private List<PluginWeb_CustomButton> _customButtons = new List<PluginWeb_CustomButton>();
        private bool _showSplashScreen = false;
        private bool _displayViews;
        private bool _displayViewSlider;

        public List<PluginWeb_CustomColumn> CustomColumns { get => this._customColumns; set => this._customColumns = value; }
        public List<PluginWeb_CustomButton> CustomButtons { get => this._customButtons; set => this._customButtons = value; }

        public bool ShowSplashScreen { get => _showSplashScreen; set => _showSplashScreen = value; }

        public bool DisplayViews { get => _displayViews; set => _displayViews = value; }

        public bool DisplayViewSlider { get => _displayViewSlider; set => _displayViewSlider = value; }
    }
}
