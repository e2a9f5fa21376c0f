/*
 * Project-level box settings: the project ID, flags for the box page, upload options, upload log
 * text box and packages, and the file extensions allowed for drawings and models.
 */
using Calbedex.Plugins.Core.Client.Build.Interfaces;
using Calbedex.Shared.RPC;
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor
{
    public class PririLorSettings : IBoxSettings
    {
        public RPC_ID ProjectId { get; set; }
        public bool HasBoxPage { get; set; }
        public bool UploadAllHidden { get; set; }
        public bool BoxUploadRequired { get; set; }
        public bool ShowUploadLogTextBox { get; set; }
        public bool ShowPackages { get; set; }
        public List<string> AllowedDrawingExtension { get; set; }
        public List<string> AllowedModelExtension { get; set; }
    }
}
