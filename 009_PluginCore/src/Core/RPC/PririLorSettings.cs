/*
 * Carries per-project upload options as plain flags, plus two lists of allowed file extensions,
 * one for drawings and one for models.
 */
using System;
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.RPC
{
    public class PririLorSettings
    {

        public long ProjectID { get; set; }
        public bool HasBoxPage { get; set; }
        public bool UploadAllHiddden { get; set; }
        public bool BoxUploadRequired { get; set; }

        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public bool ShowUploadLogTextBox { get; set; }

        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public bool ShowPackages { get; set; }

        /// <summary>
        /// Neither list has an initializer, so each stays null until it is set.
        /// </summary>
        public List<String> AllowedDrawingExtension { get; set; }
        public List<String> AllowedModelExtension { get; set; }




    }
}
