/*
 * Data holder describing one column: a property definition master ID, a display name, the kind of
 * value it holds, a width, and the asset types it applies to. All members are plain accessors over
 * private fields with no validation.
 */
#pragma warning disable CS1591

namespace PluginCore.RPC
{
    using System;
    using System.Collections.Generic;

    public class PririLorColumn
    {
        private Int32 llw;

        private String llx;

        private PropertyTypeEnum lly;

        private Int32 llz;

        /// <summary>
        /// Types is null, not an empty list, until a caller assigns one, so code reading it must
        /// handle null.
        /// </summary>
        private List<AssetTypeEnum> lma;

        public Int32 PropertyDefinitionMasterID
        {
            get
            {
                return this.llw;
            }
            set
            {
                this.llw = value;
            }
        }

        public String Name
        {
            get
            {
                return this.llx;
            }
            set
            {
                this.llx = value;
            }
        }

        public PropertyTypeEnum ValueType
        {
            get
            {
                return this.lly;
            }
            set
            {
                this.lly = value;
            }
        }

        /// <summary>
        /// ColumnWidth is an unchecked Int32, so zero or negative widths are stored as given.
        /// </summary>
        public Int32 ColumnWidth
        {
            get
            {
                return this.llz;
            }
            set
            {
                this.llz = value;
            }
        }

        public List<AssetTypeEnum> Types
        {
            get
            {
                return this.lma;
            }
            set
            {
                this.lma = value;
            }
        }
    }
}
#pragma warning restore CS1591
