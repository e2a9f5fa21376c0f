using Calbedex.Plugins.Core.Client.Shared.Models;

namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
    /// <summary>
    /// Pairs a file GUID with one key/value RPC object. Both values are fixed at construction.
    /// </summary>
    internal class PropertyValueForFile
    {
        private readonly string _fileGuid;
        private readonly KeyValueRpc_IdObject _keyValueRPC_IDObject;

        /// <summary>
        /// The arguments are stored as given, with no checks, so null values are kept.
        /// </summary>
        public PropertyValueForFile(string fileGuid, KeyValueRpc_IdObject keyValueRPC_IDObject)
        {
            _fileGuid = fileGuid;
            _keyValueRPC_IDObject = keyValueRPC_IDObject;
        }
        public string FileGuid => _fileGuid;
        public KeyValueRpc_IdObject KeyValueRPC_IDObject => _keyValueRPC_IDObject;
    }
}
