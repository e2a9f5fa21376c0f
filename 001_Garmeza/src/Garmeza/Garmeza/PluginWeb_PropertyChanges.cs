/*
 * A data carrier that pairs a GUID string with a list of KeyValueRpc_IdObject changes. It has no
 * logic of its own.
 */
using Calbedex.Plugins.Core.Client.Shared.Models;
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
    internal class PluginWeb_PropertyChanges
    {
        private string _Guid;
        private List<KeyValueRpc_IdObject> _Changes;

        public string Guid { get => _Guid; set => _Guid = value; }
        public List<KeyValueRpc_IdObject> Changes { get => _Changes; set => _Changes = value; }
    }
}
