/*
 * A plain mutable data class: each of its five properties reads and writes one private backing
 * field with no validation, so any value is stored exactly as given, including null names, null
 * type lists and negative or zero widths.
 */
using System;
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.RPC
{
    public class PririLorColumn
    {
        private EntityId rcl;

        private string rcm;

        private PropertyTypeEnum rcn;

        private int rco;

        private List<AssetTypeEnum> rcp;

        #region Public properties

        public EntityId PropertyDefinitionMasterID
        {
            get
            {
                return this.rcl;
            }
            set
            {
                this.rcl = value;
            }
        }

        public string Name
        {
            get
            {
                return this.rcm;
            }
            set
            {
                this.rcm = value;
            }
        }

        public PropertyTypeEnum ValueType
        {
            get
            {
                return this.rcn;
            }
            set
            {
                this.rcn = value;
            }
        }

        public int ColumnWidth
        {
            get
            {
                return this.rco;
            }
            set
            {
                this.rco = value;
            }
        }

        /// <summary>
        /// The setter keeps the list reference it is given and the getter returns that same
        /// reference, so edits made through either side are shared. The field is null until
        /// assigned.
        /// </summary>
        public List<AssetTypeEnum> Types
        {
            get
            {
                return this.rcp;
            }
            set
            {
                this.rcp = value;
            }
        }
        #endregion
    }
}
