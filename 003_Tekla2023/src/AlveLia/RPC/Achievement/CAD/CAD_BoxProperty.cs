/*
 * Describes one named property: its definition ID, PropertyTypeEnum type, editable and edited
 * flags, and the asset types that require it.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Calbedex.Plugins.Core.RPC
{
    public class CAD_BoxProperty
    {
        public string PropertyName { get; set; }

        public bool IsEditable { get; set; }

        public bool IsEdited { get; set; }

        public int PropertyDefinitionMasterID { get; set; }

        public PropertyTypeEnum PropertyType { get; set; }

        /// <summary>
        /// There are three separate value slots, and nothing here ties which one is set to
        /// PropertyType.
        /// </summary>
        public string TextValue { get; set; }

        public DateTime? DateTimeValue { get; set; }

        public CAD_Dropdown DropdownValue { get; set; }

        public List<AssetTypeEnum> RequiredForAssetTypes { get; set; }
    }

}
