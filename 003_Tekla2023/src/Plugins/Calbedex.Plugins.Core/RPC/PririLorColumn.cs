/*
 * Describes one column as five read-write properties, each passing straight through to its private
 * field with no validation or side effects. It pairs a MasterID named PropertyDefinitionMasterID
 * with a PropertyTypeEnum, the same two types PririLorProperty carries, and PririLorUploadData
 * keeps a list of these columns.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Json;

namespace Calbedex.Plugins.Core.RPC
{
    public class PririLorColumn
    {
        private MasterID propertyDefinitionMasterID;
        private string name;
        private PropertyTypeEnum valueType;
        /// <summary>
        /// Defaults to 0 when never set, and the setter accepts any int, negative values included.
        /// </summary>
        private int columnWidth;
        /// <summary>
        /// Null until assigned, since no initialiser creates the list, so readers of Types must
        /// allow for null.
        /// </summary>
        private List<AssetTypeEnum> types;
        public MasterID PropertyDefinitionMasterID
        {
            get
            {
                return propertyDefinitionMasterID;
            }
            set
            {
                propertyDefinitionMasterID = value;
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
        public PropertyTypeEnum ValueType
        {
            get
            {
                return valueType;
            }
            set
            {
                valueType = value;
            }
        }
        public int ColumnWidth
        {
            get
            {
                return columnWidth;
            }
            set
            {
                columnWidth = value;
            }
        }
        public List<AssetTypeEnum> Types
        {
            get
            {
                return types;
            }
            set
            {
                types = value;
            }
        }
    }
}
