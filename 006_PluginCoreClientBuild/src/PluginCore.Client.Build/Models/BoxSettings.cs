/*
 * Holds a project's box settings: flags for the box page, hidden upload and required upload, and
 * the file extensions allowed for drawings and for models.
 */
using System.Collections.Generic;
using Calbedex.Shared.RPC;
using Calbedex.Plugins.Core.Client.Build.Interfaces;

namespace Calbedex.Plugins.Core.Client.Build.Models
{
    public class BoxSettings : IBoxSettings
    {
        public RPC_ID ProjectId { get; set; }
        public bool HasBoxPage { get; set; }
        public bool UploadAllHidden { get; set; }
        public bool BoxUploadRequired { get; set; }
        public List<string> AllowedDrawingExtension { get; set; }
        public List<string> AllowedModelExtension { get; set; }
    }
}
