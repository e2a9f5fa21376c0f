/*
 * Carries the data describing one file as a mutable record: a name and existing box name, an
 * external id, optional master, area-file and folder ids, a version, a model-file flag, an asset
 * type name, a property list, status options and a path. Each property only reads and writes its
 * own backing field, so no member depends on another and they can be set in any order. Five of the
 * properties carry DataMemberAttribute with IsRequired set to false, so a data contract serializer
 * that honours that attribute accepts input that leaves them out.
 */
using System;
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.RPC
{
    public class PririLorFile
    {
        private string name;

        private string existingBoxName;

        private string externalID;

        /// <summary>
        /// Nullable so that an absent id can be told apart from a set one: HasValue stays false
        /// until a value is assigned. The area-file, folder and selected-status ids below work the
        /// same way.
        /// </summary>
        private System.Nullable<EntityId> masterID;

        private System.Nullable<EntityId> areaFileID;

        private System.Nullable<EntityId> folderID;

        private string version;


        /// <summary>
        /// A plain bool, so it reads false until set; nothing else in this class reads it.
        /// </summary>
        private bool modelFile;

        private string assetTypeName;

        /// <summary>
        /// Like the selectable status list, this holds whatever list reference is assigned, without
        /// copying it, and starts as null.
        /// </summary>
        private List<PririLorProperty> properties;

        /// <summary>
        /// This class keeps no rule linking this flag to the selectable status list or the selected
        /// status id; each of the three is set and read on its own.
        /// </summary>
        private bool statusCodeRequired;

        private List<KeyValueRPC_IDString> selectableStatusKeyValues;

        private System.Nullable<EntityId> selectedStatusID;
        private string path;

        #region Public properties

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        /// <summary>
        /// IsRequired = false marks this member as optional for serialization, while Name above
        /// carries no such attribute.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string ExistingBoxName
        {
            get
            {
                return this.existingBoxName;
            }
            set
            {
                this.existingBoxName = value;
            }
        }

        public string ExternalID
        {
            get
            {
                return this.externalID;
            }
            set
            {
                this.externalID = value;
            }
        }

        public System.Nullable<EntityId> MasterID
        {
            get
            {
                return this.masterID;
            }
            set
            {
                this.masterID = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public System.Nullable<EntityId> AreaFileID
        {
            get
            {
                return this.areaFileID;
            }
            set
            {
                this.areaFileID = value;
            }
        }

        public System.Nullable<EntityId> FolderID
        {
            get
            {
                return this.folderID;
            }
            set
            {
                this.folderID = value;
            }
        }

        public string Version
        {
            get
            {
                return this.version;
            }
            set
            {
                this.version = value;
            }
        }

        public bool ModelFile
        {
            get
            {
                return this.modelFile;
            }
            set
            {
                this.modelFile = value;
            }
        }

        public string AssetTypeName
        {
            get
            {
                return this.assetTypeName;
            }
            set
            {
                this.assetTypeName = value;
            }
        }

        public List<PririLorProperty> Properties
        {
            get
            {
                return this.properties;
            }
            set
            {
                this.properties = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public bool StatusCodeRequired
        {
            get
            {
                return this.statusCodeRequired;
            }
            set
            {
                this.statusCodeRequired = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public List<KeyValueRPC_IDString> SelectableStatusKeyValues
        {
            get
            {
                return this.selectableStatusKeyValues;
            }
            set
            {
                this.selectableStatusKeyValues = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public System.Nullable<EntityId> SelectedStatusID
        {
            get
            {
                return this.selectedStatusID;
            }
            set
            {
                this.selectedStatusID = value;
            }
        }

        public string Path
        {
            get
            {
                return this.path;
            }
            set
            {
                this.path = value;
            }
        }
        #endregion
    }
}
