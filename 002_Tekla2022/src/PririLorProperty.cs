/*
 * Describes one property definition: a master id, a type, a name, optional dropdown values, and a
 * dummy string and dummy date. Every member is a plain settable property with no logic, so nothing
 * ties DropdownValues to a particular PropertyType or requires the dummy values to match that
 * type.
 */
using System;
using System.Collections.Generic;
    
namespace Calbedex.Plugins.Core.RPC
{
    public class PririLorProperty
    {
        private EntityId propertyDefinitionMasterId;

        private PropertyTypeEnum propertyType;

        private string dummyString;

        /// <summary>
        /// Nullable, so an unset date reads null rather than DateTime.MinValue.
        /// </summary>
        private Nullable<DateTime> dummyDateTime;

        /// <summary>
        /// Null until assigned; the setter keeps the caller's list reference rather than a copy, so
        /// changes the caller makes afterwards are visible through this property.
        /// </summary>
        private List<string> dropdownValues;

        private string propertyName;

        public EntityId PropertyDefinitionMasterID
        {
            get
            {
                return propertyDefinitionMasterId;
            }

            set
            {
                propertyDefinitionMasterId = value;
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

        public Nullable<DateTime> DummyDateTime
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
    }
}
