using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
    /// <summary>
    /// MetaData for box upload
    /// </summary>
    public class BoxUploadMetaData
    {
        #region Contructor

        /// <summary>
        /// Constructor to create empty object and provide support for
        /// JSON Serialization 
        /// </summary>
        public BoxUploadMetaData() { }

        #endregion

        /// <summary>
        /// Property
        /// </summary>
        public string Filename { get; set; } = null;

        /// <summary>
        /// Property
        /// </summary>
        public Nullable<EntityId> MasterID { get; set; } = null;

        [DataMember(IsRequired = false)]
        public Nullable<EntityId> AreaFileID { get; set; } = null;

        /// <summary>
        /// Propety
        /// </summary>
        public Nullable<EntityId> FolderID { get; set; } = null;

        /// <summary>
        /// Propety
        /// </summary>
        public List<KeyValueRPC_IDString> Properties { get; set; } = null;

        [DataMember(IsRequired = false)]
        public Nullable<EntityId> StatusCodeID { get; set; } = null;

        [DataMember(IsRequired = false)]
        public string DbePdfFilePath { get; set; } = null;

        [DataMember(IsRequired = false)]
        public EntityId? UploadLogID { get; set; } = null;

        [DataMember(IsRequired = false)]
        public EntityId? SelectedPackageID { get; set; } = null;
    }
}
