/*
 * Describes one property by its definition ID, its type enum and its name, with a string, a
 * nullable date and a list of dropdown options held alongside. Values are stored as given, and
 * nothing here ties the value fields used to PropertyType.
 */
using System;
using System.Collections.Generic;

namespace PluginCore.RPC
{
    public class PririLorProperty
    {
        private int _propertyDefinitionMasterId;

        private PropertyTypeEnum _propertyType;

        private string _dummyString;

        private DateTime? _dummyDatetime;

        private List<string> _dropdownValues;

        private string _propertyName;

        public int PropertyDefinitionMasterID { get => _propertyDefinitionMasterId; set => _propertyDefinitionMasterId = value; }
        public PropertyTypeEnum PropertyType { get => _propertyType; set => _propertyType = value; }
        public string DummyString { get => _dummyString; set => _dummyString = value; }
        /// <summary>
        /// Nullable, so an unset date is null rather than DateTime.MinValue.
        /// </summary>
        public DateTime? DummyDateTime { get => _dummyDatetime; set => _dummyDatetime = value; }
        public List<string> DropdownValues { get => _dropdownValues; set => _dropdownValues = value; }
        public string PropertyName { get => _propertyName; set => _propertyName = value; }
    }
}
