/*
 * Pairs a file identifier with one key-value object. Both are set once in the constructor and
 * exposed read-only, though the referenced object itself can still change.
 */
using KeyValueRpc_IdObject = Calbedex.Plugins.Core.Client.Shared.Models.KeyValueRpc_IdObject;

namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
	internal class PropertyValueForFile
    {
        private readonly string _fileGuid;
        private readonly KeyValueRpc_IdObject _keyValueRPC_IDObject;

        public PropertyValueForFile(string fileGuid, KeyValueRpc_IdObject keyValueRPC_IDObject)
        {
            this._fileGuid = fileGuid;
            this._keyValueRPC_IDObject = keyValueRPC_IDObject;
        }

        public string FileGuid => this._fileGuid;
        public KeyValueRpc_IdObject KeyValueRPC_IDObject => this._keyValueRPC_IDObject;
    }
}
