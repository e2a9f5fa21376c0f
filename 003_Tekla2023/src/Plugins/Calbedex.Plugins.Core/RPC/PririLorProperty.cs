/*
 * Holds one property as six pass-through properties with no validation. Besides
 * PropertyDefinitionMasterID and PropertyType it has three separate value slots, DummyString,
 * DummyDateTime and DropdownValues, and nothing here ties which slot is filled to PropertyType or
 * keeps the others empty. PririLorFile holds a list of these in Properties.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Json;

namespace Calbedex.Plugins.Core.RPC
{
    public class PririLorProperty
    {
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
        public PropertyTypeEnum PropertyType
        {
            get
            {
                return propertyType;
            }
            set
            {
                propertyType = value;
            }
        }
        public string DummyString
        {
            get
            {
                return dummyString;
            }
            set
            {
                dummyString = value;
            }
        }
        /// <summary>
        /// Nullable, so an unset date stays null rather than DateTime.MinValue.
        /// </summary>
        public DateTime? DummyDateTime
        {
            get
            {
                return dummyDateTime;
            }
            set
            {
                dummyDateTime = value;
            }
        }
        /// <summary>
        /// Null until assigned, because no initialiser creates the list.
        /// </summary>
        public List<string> DropdownValues
        {
            get
            {
                return dropdownValues;
            }
            set
            {
                dropdownValues = value;
            }
        }
        /// <summary>
        /// Kept separately from PropertyDefinitionMasterID, and nothing here keeps the name and the
        /// ID in step.
        /// </summary>
        public string PropertyName
        {
            get
            {
                return propertyName;
            }
            set
            {
                propertyName = value;
            }
        }
        private MasterID propertyDefinitionMasterID;
        private PropertyTypeEnum propertyType;
        private string dummyString;
        private DateTime? dummyDateTime;
        private List<string> dropdownValues;
        private string propertyName;
    }

}
