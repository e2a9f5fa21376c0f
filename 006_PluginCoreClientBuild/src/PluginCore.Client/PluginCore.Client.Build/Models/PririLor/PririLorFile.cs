/*
 * A file in the box upload list with its names, IDs, version, asset type, property values, status
 * choices and dropdowns, exposed through IBoxFile.
 */
using Calbedex.Plugins.Core.Client.Build.Interfaces;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Shared.RPC;
using System.Collections.Generic;
using System.Linq;

namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor
{
    public class PririLorFile : IBoxFile
    {
        public string Name { get; set; }
        public string ExistingBoxName { get; set; }
        public string ExternalId { get; set; }
        public RPC_ID? MasterId { get; set; }
        public RPC_ID? AreaFileId { get; set; }
        public RPC_ID? FolderId { get; set; }
        public string Version { get; set; }
        public bool ModelFile { get; set; }
        public string AssetTypeName { get; set; }
        public List<IBoxPropertyValue> Properties { get; set; }
        public bool StatusCodeRequired { get; set; }
        public List<KeyValueRpc_IdString> SelectableStatusKeyValues { get; set; }
        public RPC_ID? SelectedStatusId { get; set; }
        public string Path { get; set; }
        public BoxPropertyDropdown AssetTypeDropdown { get; set; }
        public BoxPropertyDropdown StatusDropdown { get; set; }

        public List<IBoxPropertyValue> GetProperties()
        {
            // Returns a new list, so adding or removing items does not change Properties. A null
            // Properties makes ToList throw.
            return Properties.ToList();
        }

        public string GetExistingFileName()
        {
            // IBoxFile reports the existing box name as the existing file name, not Name.
            return ExistingBoxName;
        }
    }
}
