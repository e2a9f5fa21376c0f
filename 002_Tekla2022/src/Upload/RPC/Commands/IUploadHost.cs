using System.Collections.Generic;
using PluginCore.Shared.Interfaces;
using PluginCore.Shared.Models;
using PluginCore.Upload.RPC.Models;
using PluginWeb_UploadComponentInfo = Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_UploadComponentInfo;

namespace PluginCore.Upload.RPC.Commands
{
    /// <summary>
    /// The upload window's host as the page's command class (UploadServiceCommands) calls it:
    /// the upload's settings, files, folders and disciplines, and the export itself.
    /// </summary>
    internal interface IUploadHost : IHost
    {
        PluginWeb_IFCConfigurationData GetIFCConfigurationData();

        bool CreateCustomWindow(string windowName);

        UploadConfigurationData GetConfigurationData();

        PluginWeb_UploadComponentInfo GetInitializationData();

        List<PluginWeb_File> CheckFileDataStatusAndGetUpdatedFilesIfExist();

        PluginWeb_FilePreview GetPreviewData(string guid);

        void ExportReq(List<PluginWeb_File> filesToExport, string logMessage);

        void CancelExport();

        void UpdateFilesToUpload(List<PluginWeb_File> filesToUpload);

        IDrawingDisciplines GetTeklaDrawingDiscipline();

        List<PluginWeb_Folder> GetFolders();

        bool ChangeFolderForFiles(List<string> affectedFilesIds, int folderId);

        bool ChangePropertyValueForFiles(List<string> affectedFilesIds, int propertyMasterId, object newValue);
    }

    /// <summary>The disciplines that the drawings of the model can be sorted by, and a drawing's value of one.</summary>
    internal interface IDrawingDisciplines
    {
        List<string> GetDisciplinesList();

        string GetDisciplineKeyValue(string viewId, string disciplineKey);
    }

    /// <summary>The upload's current settings: the building that the page shows.</summary>
    internal sealed class UploadConfigurationData
    {
        public PluginCore.Shared.Models.BuildingModel VisibleBuilding { get; set; }
    }

    /// <summary>The command class of the upload page (the commands that the page calls).</summary>
    internal interface IUploadServiceCommands
    {
    }
}
