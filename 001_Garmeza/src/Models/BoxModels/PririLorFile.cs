/*
 * A plain mutable data class with fourteen properties, each reading and writing one private
 * backing field with no validation or side effects. Strings and lists start as null, the two bools
 * as false, and the four EntityId values as null. Because they are declared as Nullable<EntityId>,
 * EntityId must be a value type, and an id that has not been set shows up as HasValue false rather
 * than a default id. Five properties carry DataMember with IsRequired false, so data-contract
 * deserialization does not fail when input lacks them.
 */
using System;
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.RPC
{
    public class PririLorFile
    {
        private string rcq;

        private string rcr;

        private string rcs;

        /// <summary>
        /// This and the other nullable ids can be cleared by assigning null, which is how an absent
        /// reference is represented.
        /// </summary>
        private System.Nullable<EntityId> rct;

        private System.Nullable<EntityId> rcu;

        private System.Nullable<EntityId> rcv;

        private string rcw;


        private bool rcx;

        private string rcy;

        private List<PririLorProperty> rcz;

        private bool rda;

        private List<KeyValueRPC_IDString> rdb;

        private System.Nullable<EntityId> rdc;
        private string rdd;

        #region Public properties

        public string Name
        {
            get
            {
                return this.rcq;
            }
            set
            {
                this.rcq = value;
            }
        }

        /// <summary>
        /// IsRequired false: a payload without this member deserializes, leaving the field null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string ExistingBoxName
        {
            get
            {
                return this.rcr;
            }
            set
            {
                this.rcr = value;
            }
        }

        public string ExternalID
        {
            get
            {
                return this.rcs;
            }
            set
            {
                this.rcs = value;
            }
        }

        public System.Nullable<EntityId> MasterID
        {
            get
            {
                return this.rct;
            }
            set
            {
                this.rct = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public System.Nullable<EntityId> AreaFileID
        {
            get
            {
                return this.rcu;
            }
            set
            {
                this.rcu = value;
            }
        }

        public System.Nullable<EntityId> FolderID
        {
            get
            {
                return this.rcv;
            }
            set
            {
                this.rcv = value;
            }
        }

        public string Version
        {
            get
            {
                return this.rcw;
            }
            set
            {
                this.rcw = value;
            }
        }

        public bool ModelFile
        {
            get
            {
                return this.rcx;
            }
            set
            {
                this.rcx = value;
            }
        }

        public string AssetTypeName
        {
            get
            {
                return this.rcy;
            }
            set
            {
                this.rcy = value;
            }
        }

        /// <summary>
        /// Stores the caller's list reference, not a copy; null until assigned.
        /// </summary>
        public List<PririLorProperty> Properties
        {
            get
            {
                return this.rcz;
            }
            set
            {
                this.rcz = value;
            }
        }

        /// <summary>
        /// Defaults to false when absent from deserialized input, because IsRequired is false.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public bool StatusCodeRequired
        {
            get
            {
                return this.rda;
            }
            set
            {
                this.rda = value;
            }
        }

        /// <summary>
        /// The options list and SelectedStatusID below are separate fields; nothing here checks
        /// that the selected id appears among these pairs.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public List<KeyValueRPC_IDString> SelectableStatusKeyValues
        {
            get
            {
                return this.rdb;
            }
            set
            {
                this.rdb = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public System.Nullable<EntityId> SelectedStatusID
        {
            get
            {
                return this.rdc;
            }
            set
            {
                this.rdc = value;
            }
        }

        public string Path
        {
            get
            {
                return this.rdd;
            }
            set
            {
                this.rdd = value;
            }
        }
        #endregion
    }
}
