/*
 * Describes one folder as read-write properties over private fields, with no validation. ID is a
 * non-nullable MasterID, while ParentID holds a MasterID of the same type or null when unset.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace Calbedex.Plugins.Core.RPC
{
    public class PririLorFolder
    {
        public MasterID ID
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }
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
        public MasterID? ParentID
        {
            get
            {
                return parentID;
            }
            set
            {
                parentID = value;
            }
        }
        /// <summary>
        /// Defaults to false, so a folder built without setting it reports no write permission.
        /// </summary>
        public bool HasWritePermission
        {
            get
            {
                return hasWritePermission;
            }
            set
            {
                hasWritePermission = value;
            }
        }

        /// <summary>
        /// Optional to the serializer (IsRequired = false), as is RequiredModelMetadata, and both
        /// lists stay null when absent or unset, so check for null before iterating.
        /// </summary>
        [DataMember(IsRequired = false)]
        public List<MasterID> RequiredDrawingMetadata
        {
            get
            {
                return requiredDrawingMetadata;
            }
            set
            {
                requiredDrawingMetadata = value;
            }
        }

        [DataMember(IsRequired = false)]
        public List<MasterID> RequiredModelMetadata
        {
            get
            {
                return requiredModelMetadata;
            }
            set
            {
                requiredModelMetadata = value;
            }
        }
        private MasterID id;
        private string name;
        private MasterID? parentID;
        private bool hasWritePermission;
        private List<MasterID> requiredDrawingMetadata;
        private List<MasterID> requiredModelMetadata;
    }
}
