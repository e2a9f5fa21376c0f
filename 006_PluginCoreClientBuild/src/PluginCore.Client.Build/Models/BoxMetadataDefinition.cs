/*
 * Defines one metadata property with its id, name, type, list options and the asset types that
 * require it, exposed through IBoxPropertyDefinition.
 */
using System.Collections.Generic;
using Calbedex.Shared.RPC;
using Calbedex.Plugins.Core.Client.Build.Interfaces;
using Calbedex.Plugins.Core.Client.Shared.Models;

namespace Calbedex.Plugins.Core.Client.Build.Models
{
    public class BoxMetadataDefinition : IBoxPropertyDefinition, IBoxPropertyId
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public PropertyType MetadataType { get; set; }
        public List<KeyValueStringString> ListOptions { get; set; }
        public List<FileAssetType> RequiredForAssetTypes { get; set; }
        
        /// <summary>
        /// Read by BoxData.GetColumnWidthForPropertyId, which returns -1 instead when no definition
        /// of this type matches.
        /// </summary>
        public int ColumnWidth { get; set; }

        public string GetPropertyName() => Name;
        public RPC_ID GetPropertyId() => (RPC_ID)Id;
        public List<FileAssetType> GetRequiredForAssetTypes() => RequiredForAssetTypes;
        public PropertyType GetPropertyType() => MetadataType;
        /// <summary>
        /// Always true, so every definition of this type reports itself as editable.
        /// </summary>
        public bool GetIsEditable() => true;
        public List<KeyValueStringString> GetListOptions() => ListOptions;
    }
}
