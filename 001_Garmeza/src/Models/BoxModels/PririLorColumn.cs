/*
 * Holds the description of one column as a plain mutable record: a property definition master id,
 * a display name, a value type, a width and a list of asset types. Every property passes straight
 * through to its backing field with no checks, so any value, including null or a negative width,
 * is stored as given.
 */
using System;
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.RPC
{
    public class PririLorColumn
    {
        private EntityId propertyDefinitionMasterID;

        private string name;

        private PropertyTypeEnum valueType;

        private int columnWidth;

        /// <summary>
        /// The setter stores the caller's list itself, not a copy, so later changes made through
        /// either reference show in both; the field stays null until something is assigned.
        /// </summary>
        private List<AssetTypeEnum> types;

        #region Public properties

        public EntityId PropertyDefinitionMasterID
        {
            get
            {
                return this.propertyDefinitionMasterID;
            }
            set
            {
                this.propertyDefinitionMasterID = value;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        public PropertyTypeEnum ValueType
        {
            get
            {
                return this.valueType;
            }
            set
            {
                this.valueType = value;
            }
        }

        public int ColumnWidth
        {
            get
            {
                return this.columnWidth;
            }
            set
            {
                this.columnWidth = value;
            }
        }

        public List<AssetTypeEnum> Types
        {
            get
            {
                return this.types;
            }
            set
            {
                this.types = value;
            }
        }
        #endregion
    }
}
