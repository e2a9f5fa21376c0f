/*
 * Carries project-level flags and allowed drawing and model file extensions over RPC, as plain
 * properties with no logic.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PluginCore.RPC
{
    public class PririLorSettings
    {
        public int ProjectID { get; set; }
        public bool HasBoxPage { get; set; }
        public bool UploadAllHiddden { get; set; }

        public bool BoxUploadRequired { get; set; }
        /// <summary>
        /// The two display flags are marked as not required, so a data-contract payload without
        /// them reads as false.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool ShowUploadLogTextBox { get; set; }
        [DataMember(IsRequired = false)]
        public bool ShowPackages { get; set; }

        public List<string> AllowedDrawingExtension { get; set; }
        public List<string> AllowedModelExtension { get; set; }
    }
}
