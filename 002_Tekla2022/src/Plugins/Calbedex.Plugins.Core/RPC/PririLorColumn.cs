/*
 * Mutable description of one column: the property definition it refers to, a display name, a value
 * type, a width and the asset types it applies to. Each value sits in a private field behind a
 * plain get/set property.
 */
using System;
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.RPC
{
    public class PririLorColumn
    {
        private EntityId _propertyDefinitionMasterID;
        private string _name;
        private PropertyTypeEnum _valueType;
        private int _columnWidth;
        /// <summary>
        /// Not initialised here, so Types stays null until a caller assigns a list.
        /// </summary>
        private List<AssetTypeEnum> _types;


        public EntityId PropertyDefinitionMasterID
        {
            get { return _propertyDefinitionMasterID; }
            set { _propertyDefinitionMasterID = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public PropertyTypeEnum ValueType
        {
            get { return _valueType; }
            set { _valueType = value; }
        }

        public int ColumnWidth
        {
            get { return _columnWidth; }
            set { _columnWidth = value; }
        }

        public List<AssetTypeEnum> Types
        {
            get { return _types; }
            set { _types = value; }
        }
    }
}
