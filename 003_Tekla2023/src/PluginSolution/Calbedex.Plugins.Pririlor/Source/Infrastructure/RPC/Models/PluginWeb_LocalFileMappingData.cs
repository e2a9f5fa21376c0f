/*
 * Plain data holder linking a local file name to a native file GUID, a sheet number and a dropdown
 * of files, with a flag for whether the entry is a model; it has no logic of its own.
 */
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;
using T = Tekla.Structures.Model;
namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
    internal class PluginWeb_LocalFileMappingData
    {
        private string _localFileName;
        private string _nativeFileGuid;
        private BoxPropertyDropdown _calbedexFiles;
        private bool _isModel;
        /// <summary>
        /// Starts as an empty string rather than null, unlike the other string fields, so readers
        /// get "" until a sheet number is assigned.
        /// </summary>
        private string _sheetNumber = string.Empty;

        public string LocalFileName { get => _localFileName; set => _localFileName = value; }
        public string NativeFileGuid { get => _nativeFileGuid; set => _nativeFileGuid = value; }
        public string SheetNumber { get => _sheetNumber; set => _sheetNumber = value; }

        public BoxPropertyDropdown CalbedexFiles { get => _calbedexFiles; set => _calbedexFiles = value; }
        public bool IsModel { get => _isModel; set => _isModel = value; }
    }
}
