/*
 * Holds a list of key/value change entries tied to one item identified by a Guid string.
 */
using Calbedex.Plugins.Core.Client.Shared.Models;
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Upload.RPC.Models {

    internal class PluginWeb_PropertyChanges {
        public string Guid { get; set; }
        public List<KeyValueRpc_IdObject> Changes { get; set; }
    }
}
