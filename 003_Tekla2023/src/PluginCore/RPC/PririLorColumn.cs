/*
 * Holds one column's settings as get/set properties over private fields: a property definition ID,
 * a name, a value type, a width and the asset types the column applies to.
 */
namespace PluginCore.RPC
{
    public class PririLorColumn
    {
        private int propertyDefinitionMasterID = 0;
        private string name = "";
        /// <summary>
        /// Starts as PropertyTypeEnum.none until a caller assigns a real type.
        /// </summary>
        private PropertyTypeEnum valueType = PropertyTypeEnum.none;
        private int columnWidth = 0;
        /// <summary>
        /// Null until set, so code reading Types must allow for no list at all.
        /// </summary>
        private System.Collections.Generic.List<PluginCore.RPC.AssetTypeEnum> types = null;
        public int PropertyDefinitionMasterID { get => this.propertyDefinitionMasterID; set => this.propertyDefinitionMasterID = value; }
        public string Name { get => this.name; set => this.name = value; }
        public PluginCore.RPC.PropertyTypeEnum ValueType { get => this.valueType; set => this.valueType = value; }
        public int ColumnWidth { get => this.columnWidth; set => this.columnWidth = value; }
        public System.Collections.Generic.List<PluginCore.RPC.AssetTypeEnum> Types { get => this.types; set => this.types = value; }
    }
}
