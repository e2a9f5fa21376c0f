using System;
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.RPC
{
    /// <summary>
    /// MetaData for box upload
    /// </summary>
    public class CAD_BoxProperty
    {
        #region Contructor

        /// <summary>
        /// Constructor to create empty object and provide support for
        /// JSON Serialization 
        /// </summary>
        public CAD_BoxProperty() { }

        #endregion

        /// <summary>
        /// Property
        /// </summary>
        public string PropertyName { get; set; } = null;

        public bool IsEditable { get; set; } = false;
        public bool IsEdited { get; set; } = false;

        public EntityId PropertyDefinitionMasterID { get; set; }

        /// <summary>
        /// Propety
        /// </summary>
        public PropertyTypeEnum PropertyType { get; set; } = PropertyTypeEnum.Text;

        public string TextValue { get; set; } = null;

        public DateTime? DateTimeValue { get; set; } = null;

        public CAD_Dropdown DropdownValue { get; set; } = null;

        public List<AssetTypeEnum> RequiredForAssetTypes { get; set; } = null;
    }
}
