using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
    /// <summary>
    /// PririLor global settings based on common settings BCF page!
    /// </summary>
    public class PririLorSettings
    {
        /// <summary>
        /// Internal Project ID
        /// </summary>
        public EntityId ProjectID { get; set; }
        /// <summary>
        /// If BFC has box page
        /// </summary>
        public bool HasBoxPage { get; set; }
        /// <summary>
        /// If can upload hidden elements
        /// </summary>
        public bool UploadAllHiddden { get; set; }
        /// <summary>
        /// Overall flag if has satify conditions
        /// </summary>
        public bool BoxUploadRequired { get; set; }

        [DataMember(IsRequired = false)]
        public bool ShowUploadLogTextBox { get; set; }

        [DataMember(IsRequired = false)]
        public bool ShowPackages { get; set; }
        /// <summary>
        /// Allowed extensions which used by Drawing uploader to filter
        /// </summary>
        public List<string> AllowedDrawingExtension { get; set; }
        /// <summary>
        /// Allowed extensions which used by Model uploader to filter
        /// </summary>
        public List<string> AllowedModelExtension { get; set; }
    }
}
