/*
 * Mutable description of one folder: its ID, name, optional parent ID, whether the caller may
 * write to it, and two lists of metadata IDs required for drawings and for models.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace Calbedex.Plugins.Core.RPC
{
    public class PririLorFolder
    {
        private EntityId _ID;
        private string _name;
        /// <summary>
        /// Nullable, unlike ID, so a folder can exist with no parent set.
        /// </summary>
        private EntityId? _parentID;
        private bool _hasWritePermission;
        /// <summary>
        /// Both lists are marked optional for serialization and stay null until assigned.
        /// </summary>
        private List<EntityId> _requiredDrawingMetadata;
        private List<EntityId> _requiredModelMetadata;

        public EntityId ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public EntityId? ParentID
        {
            get { return _parentID; }
            set { _parentID = value; }
        }

        public bool HasWritePermission
        {
            get { return _hasWritePermission; }
            set { _hasWritePermission = value; }
        }

        [DataMember(IsRequired = false)]
        public List<EntityId> RequiredDrawingMetadata
        {
            get { return _requiredDrawingMetadata; }
            set { _requiredDrawingMetadata = value; }
        }

        [DataMember(IsRequired = false)]
        public List<EntityId> RequiredModelMetadata
        {
            get { return _requiredModelMetadata; }
            set { _requiredModelMetadata = value; }
        }
    }
}
