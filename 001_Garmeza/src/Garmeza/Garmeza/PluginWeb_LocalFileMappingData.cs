/*
 * A plain data holder with a parameterless constructor and read/write properties. It ties a local
 * file name to a native file GUID, a sheet number, a BoxPropertyDropdown of Calbedex files and a
 * model flag.
 */
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;

namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
    class PluginWeb_LocalFileMappingData
    {
        private string _LocalFileName;
        private string _NativeFileGuid;
        /// <summary>
        /// The sheet number starts as an empty string rather than null. The other fields keep their
        /// defaults of null or false until they are set.
        /// </summary>
        private string _SheetNumber = string.Empty;
        private BoxPropertyDropdown _CalbedexFiles;
        private bool _IsModel;

        public PluginWeb_LocalFileMappingData()
        {

        }

        public string LocalFileName { get => this._LocalFileName; set => this._LocalFileName = value; }
        public string NativeFileGuid { get => this._NativeFileGuid; set => this._NativeFileGuid = value; }
        public string SheetNumber { get => this._SheetNumber; set => this._SheetNumber = value; }
        public BoxPropertyDropdown CalbedexFiles { get => this._CalbedexFiles; set => this._CalbedexFiles = value; }
        public bool IsModel { get => this._IsModel; set => this._IsModel = value; }
    }
}
