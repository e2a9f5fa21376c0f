/*
 * Groups a list of key/value change records under one GUID string and only carries data. Both
 * members start as null until they are assigned.
 */
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;
using Calbedex.Plugins.Core.Client.Shared.Models;
using System;
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
    internal class PluginWeb_PropertyChanges
    {
        #region Fields
        private string _guid;
        private List<KeyValueRpc_IdObject> _changes;
        #endregion

        #region Properties
        public string Guid { get => _guid; set => _guid = value; }
        public List<KeyValueRpc_IdObject> Changes { get => _changes; set => _changes = value; }
        #endregion
    }
}
