/*
 * Carries one file entry as read-write properties over private fields declared at the end of the
 * class, with no validation, so whatever a caller sets is returned unchanged. Identity is spread
 * across Name, ExternalID and three nullable MasterID values, while Properties holds a list of
 * PririLorProperty entries for the file. Three status members work as a group: StatusCodeRequired,
 * the SelectableStatusKeyValues to choose from and the SelectedStatusID chosen. PririLorUploadData
 * keeps these entries in its Files list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace Calbedex.Plugins.Core.RPC
{
    public class PririLorFile
    {
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        /// <summary>
        /// Marked IsRequired = false for the data contract serializer, as are AreaFileID,
        /// StatusCodeRequired, SelectableStatusKeyValues and SelectedStatusID, so code reading it
        /// must allow for it being absent and left at its default.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string ExistingBoxName
        {
            get
            {
                return existingBoxName;
            }
            set
            {
                existingBoxName = value;
            }
        }

        public string ExternalID
        {
            get
            {
                return externalID;
            }
            set
            {
                externalID = value;
            }
        }

        /// <summary>
        /// Nullable, as are AreaFileID, FolderID and SelectedStatusID, so callers must handle null
        /// before using the value.
        /// </summary>
        public MasterID? MasterID
        {
            get
            {
                return masterID;
            }
            set
            {
                masterID = value;
            }
        }

        [DataMember(IsRequired = false)]
        public MasterID? AreaFileID
        {
            get
            {
                return areaFileID;
            }
            set
            {
                areaFileID = value;
            }
        }

        /// <summary>
        /// Uses the same MasterID type as PririLorFolder.ID and stays null until assigned.
        /// </summary>
        public MasterID? FolderID
        {
            get
            {
                return folderID;
            }
            set
            {
                folderID = value;
            }
        }
        public string Version
        {
            get
            {
                return version;
            }
            set
            {
                version = value;
            }
        }
        public bool ModelFile
        {
            get
            {
                return modelFile;
            }
            set
            {
                modelFile = value;
            }
        }
        public string AssetTypeName
        {
            get
            {
                return assetTypeName;
            }
            set
            {
                assetTypeName = value;
            }
        }
        /// <summary>
        /// Null until assigned, because, unlike the Location list in ClashResultModel, it has no
        /// initialiser.
        /// </summary>
        public List<PririLorProperty> Properties
        {
            get
            {
                return properties;
            }
            set
            {
                properties = value;
            }
        }

        [DataMember(IsRequired = false)]
        public bool StatusCodeRequired
        {
            get
            {
                return statusCodeRequired;
            }
            set
            {
                statusCodeRequired = value;
            }
        }

        /// <summary>
        /// Null until assigned, and SelectedStatusID is never checked against these entries, so the
        /// two can disagree if they are set separately.
        /// </summary>
        [DataMember(IsRequired = false)]
        public List<KeyValueRPC_IDString> SelectableStatusKeyValues
        {
            get
            {
                return selectableStatusKeyValues;
            }
            set
            {
                selectableStatusKeyValues = value;
            }
        }

        [DataMember(IsRequired = false)]
        public MasterID? SelectedStatusID
        {
            get
            {
                return selectedStatusID;
            }
            set
            {
                selectedStatusID = value;
            }
        }

        public string Path
        {
            get
            {
                return path;
            }
            set
            {
                path = value;
            }
        }
        private string name;
        private string existingBoxName;
        private string externalID;
        private MasterID? masterID;
        private MasterID? areaFileID;
        private MasterID? folderID;
        private string version;
        private bool modelFile;
        private string assetTypeName;
        private List<PririLorProperty> properties;
        private bool statusCodeRequired;
        private List<KeyValueRPC_IDString> selectableStatusKeyValues;
        private MasterID? selectedStatusID;
        private string path;
    }
}
