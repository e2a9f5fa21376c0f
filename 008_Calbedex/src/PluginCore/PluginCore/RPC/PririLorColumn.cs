/*
 * Describes one column: the property definition it shows, its name and value type, its width, and
 * a list of asset types, all as plain field-backed properties with no validation.
 */
using System.Collections.Generic;

namespace PluginCore.RPC
{
    public class PririLorColumn
    {
        private int propertyDefinitionMasterID;
        private string name;
        private PropertyTypeEnum valueType;
        private int columnWidth;
        /// <summary>
        /// Null until assigned, so callers must set a list before adding to it.
        /// </summary>
        private List<AssetTypeEnum> types;

        public int PropertyDefinitionMasterID
        {
            get => propertyDefinitionMasterID;
            set => propertyDefinitionMasterID = value;
        }
        public string Name
        {
            get => name;
            set => name = value;
        }
        public PropertyTypeEnum ValueType
        {
            get => valueType;
            set => valueType = value;
        }
        public int ColumnWidth
        {
            get => columnWidth;
            set => columnWidth = value;
        }
        public List<AssetTypeEnum> Types
        {
            get => types;
            set => types = value;
        }
    }
}
