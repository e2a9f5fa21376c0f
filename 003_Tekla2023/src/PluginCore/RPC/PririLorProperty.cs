/*
 * Holds one property value for a property definition: its master ID, type, name, a string value, a
 * nullable date value and a list of dropdown values, each a get/set property over a private field.
 */
namespace PluginCore.RPC
{
    public class PririLorProperty
    {
        private int propertyDefinitionMasterID = 0;
        /// <summary>
        /// Defaults to PropertyTypeEnum.text, unlike PririLorColumn, whose value type starts at
        /// none.
        /// </summary>
        private PropertyTypeEnum propertyType = PropertyTypeEnum.text;
        private string dummyString = null;
        private System.Nullable<System.DateTime> dummyDateTime = null;
        /// <summary>
        /// Null until assigned, not an empty list.
        /// </summary>
        private System.Collections.Generic.List<string> dropdownValues = null;
        private string propertyName = "";
        public int PropertyDefinitionMasterID { get => this.propertyDefinitionMasterID; set => this.propertyDefinitionMasterID = value; }
        public PluginCore.RPC.PropertyTypeEnum PropertyType { get => this.propertyType; set => this.propertyType = value; }
        public string DummyString { get => this.dummyString; set => this.dummyString = value; }
        public System.Nullable<System.DateTime> DummyDateTime { get => this.dummyDateTime; set => this.dummyDateTime = value; }
        public System.Collections.Generic.List<string> DropdownValues { get => this.dropdownValues; set => this.dropdownValues = value; }
        public string PropertyName { get => this.propertyName; set => this.propertyName = value; }
    }
}
