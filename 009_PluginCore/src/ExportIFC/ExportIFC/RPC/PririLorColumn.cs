/*
 * Carries the settings of one column as unchecked get/set properties: a property definition master
 * ID, a name, a value type, a width and a list of asset types.
 */
#pragma warning disable CS1591

namespace PluginCore.RPC
{
    using System;
    using System.Collections.Generic;

    public class PririLorColumn
    {
        private Int32 _propertyDefinitionMasterID;

        private String _name;

        private PropertyTypeEnum _valueType;

        /// <summary>
        /// Width is a plain integer with no range check, so zero or negative widths are stored as
        /// given.
        /// </summary>
        private Int32 _columnWidth;

        private List<AssetTypeEnum> _types;

        public Int32 PropertyDefinitionMasterID
        {
            get
            {
                return this._propertyDefinitionMasterID;
            }
            set
            {
                this._propertyDefinitionMasterID = value;
            }
        }

        public String Name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }

        public PropertyTypeEnum ValueType
        {
            get
            {
                return this._valueType;
            }
            set
            {
                this._valueType = value;
            }
        }

        public Int32 ColumnWidth
        {
            get
            {
                return this._columnWidth;
            }
            set
            {
                this._columnWidth = value;
            }
        }

        /// <summary>
        /// The setter keeps the caller's list reference rather than a copy, so later changes to
        /// that list show here. Types is null until assigned.
        /// </summary>
        public List<AssetTypeEnum> Types
        {
            get
            {
                return this._types;
            }
            set
            {
                this._types = value;
            }
        }
    }
}
#pragma warning restore CS1591
