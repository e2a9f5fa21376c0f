/*
 * Describes a property column: the property definition ID it shows, its name, value type and
 * width, and the asset types it applies to.
 */
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Shared.RPC;
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor
{
    public class BoxPropertyColumn
    {
        public RPC_ID PropertyDefinitionMasterId { get; set; }
        public string Name { get; set; }
        public PropertyType ValueType { get; set; }
        public int ColumnWidth { get; set; }
        public List<FileAssetType> Types { get; set; }
    }
}
