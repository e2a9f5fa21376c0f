/*
 * Holds descriptive data for one file as a plain data object with no behaviour: a parameterless
 * constructor supports serialization, and every settable property starts at null or false, so an
 * unset field reads as absent.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
    /// <summary>
    /// MetaData for box upload
    /// </summary>
    public class CAD_BoxFile
    {
        #region Contructor

        /// <summary>
        /// Constructor to create empty object and provide support for
        /// JSON Serialization 
        /// </summary>
        public CAD_BoxFile() { }

        #endregion

        /// <summary>
        /// Property
        /// </summary>
        public string Name { get; set; } = null;

        [DataMember(IsRequired = false)]
        public string ExistingBoxName { get; set; } = null;

        /// <summary>
        /// Property
        /// </summary>
        public string ExternalID { get; set; } = null;

        /// <summary>
        /// Propety
        /// </summary>
        public Nullable<EntityId> MasterID { get; set; } = null;

        /// <summary>
        /// Propety
        /// </summary>
        [DataMember(IsRequired = false)]
        public Nullable<EntityId> AreaFileID { get; set; } = null;

        /// <summary>
        /// Propety
        /// </summary>
        public Nullable<EntityId> FolderID { get; set; } = null;

        /// <summary>
        /// Kept as a string, so no version format is checked or enforced here.
        /// </summary>
        public string Version { get; set; } = null;

        /// <summary>
        /// Propety
        /// </summary>
        public bool ModelFile { get; set; } = false;

        public string AssetTypeName { get; set; } = null;

        /// <summary>
        /// Starts null rather than empty, so code reading it must check for null before iterating.
        /// </summary>
        public List<CAD_BoxProperty> Properties { get; set; } = null;

        [DataMember(IsRequired = false)]
        public bool StatusCodeRequired { get; set; } = false;

        [DataMember(IsRequired = false)]
        public List<KeyValueRPC_IDString> SelectableStatusKeyValues { get; set; } = null;

        /// <summary>
        /// EntityId? is the same type as the Nullable&lt;EntityId&gt; used above, and null means no
        /// value is set.
        /// </summary>
        [DataMember(IsRequired = false)]
        public EntityId? SelectedStatusID { get; set; } = null;

        public string Path { get; set; } = null;

        public CAD_Dropdown AssetTypeDropdown { get; set; } = null;
        /// <summary>
        /// Both dropdowns start null, and nothing in this class fills them.
        /// </summary>
        public CAD_Dropdown StatusDropdown { get; set; } = null;
    }
}
