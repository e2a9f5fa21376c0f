using System;
using System.Collections.Generic;

// The data objects of the Box REST API ("PluginsBoxApi") that the Build client's mappers
// (Mappers/*, build/mappers/PririLor/*) convert to and from the plug-in's own models.
// Only the members that the mappers use; names as the service sends them.
namespace PluginsBoxApi.Entities
{
    public enum BoxFileMetadataType
    {
        BOX_FILE_METADATA_TYPE_UNSPECIFIED = 0,
        BOX_FILE_METADATA_TYPE_TEXT = 1,
        BOX_FILE_METADATA_TYPE_DATE = 2,
        BOX_FILE_METADATA_TYPE_LIST = 3
    }

    public enum ProgramEnum
    {
        Revit = 1,
        ArchiCAD = 2,
        Navisworks = 3,
        Tekla = 4
    }

    public enum PluginModulesEnum
    {
        Comments = 1,
        Upload = 2,
        ClashDetection = 3,
        ModelSelection = 4,
        ModelValidation = 5
    }

    public enum RollbackResponseEnum
    {
        UnknownError = 0,
        UploadInProgress = 1,
        UploadAlreadyCommitted = 2,
        RollbackSuccessful = 3
    }

    /// <summary>Base of the API's responses.</summary>
    public class PluginsBoxResponse
    {
        public string Error { get; set; }
    }

    public class BoxFileMetadataListItem
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }

    public class BoxFileMetadataValue
    {
        public long MetadataId { get; set; }
        public string StringValue { get; set; }
        public DateTime? DateValue { get; set; }
        public BoxFileMetadataListItem ListValue { get; set; }
    }

    public class BoxMetadataDefinition
    {
        public long ID { get; set; }
        public string Name { get; set; }
        public BoxFileMetadataType MetadataType { get; set; }
        public List<BoxFileMetadataListItem> ListOptions { get; set; }
        public int ColumnWidth { get; set; }
    }

    public class BoxFile
    {
        public long? MasterID { get; set; }
        public string ExternalID { get; set; }
        public long? FolderID { get; set; }
        public string Name { get; set; }
        public string Version { get; set; }
        public string Path { get; set; }
        public List<BoxFileMetadataValue> Metadata { get; set; }
    }

    public class BoxValidateFile
    {
        public string Name { get; set; }
        public long BuildingModelId { get; set; }
        public long FolderId { get; set; }
        public bool ModelFile { get; set; }
        public List<BoxFileMetadataValue> Metadata { get; set; }
    }

    public class Folder
    {
        public long ID { get; set; }
        public long? ParentID { get; set; }
        public string Name { get; set; }
        public bool CanWrite { get; set; }
        public List<long> RequiredDrawingMetadata { get; set; }
        public List<long> RequiredModelMetadata { get; set; }
    }

    public class Project
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string PhotoURL { get; set; }
        public bool IsStared { get; set; }
        public bool IsBlocked { get; set; }
        public bool IsMFARequired { get; set; }
        public long SiteRightID { get; set; }
        public DateTime? LastUsedByUser { get; set; }
        public List<PluginModulesEnum> Modules { get; set; }
        public bool BoxFolderRequired { get; set; }
        public long SiteID { get; set; }
        public bool HasBoxFolders { get; set; }
    }

    public class ValidateFileNameData
    {
        public string FileName { get; set; }
        public long FolderID { get; set; }
        public string GUID { get; set; }
    }

    public class FileNameValidationResult
    {
        public string FileGuid { get; set; }
        public string ServerError { get; set; }
        public string Warning { get; set; }
        public string Error { get; set; }
    }

    public class FileValidationResult
    {
        public long BuildingModelId { get; set; }
        public List<string> Errors { get; set; }
        public List<string> Warnings { get; set; }
    }

    public class ValidateFilesResponse : PluginsBoxResponse
    {
        public string OverallError { get; set; }
        public List<FileValidationResult> FileValidationResults { get; set; }
    }

    public class GetUploadDataResponse : PluginsBoxResponse
    {
        public bool StatusRequired { get; set; }
        public List<BoxMetadataDefinition> DrawingMetadata { get; set; }
        public List<BoxMetadataDefinition> ModelMetadata { get; set; }
        public List<BoxFile> Files { get; set; }
    }

    public class GetLanguageResponse : PluginsBoxResponse
    {
        public string LanguageID { get; set; }
        public string LanguageValue { get; set; }
        public Dictionary<string, string> Translations { get; set; }
    }

    public class GetUserDataResponse : PluginsBoxResponse
    {
        public DateTime? LastLogProjectOpen { get; set; }
        public long? LatestProjectID { get; set; }
    }

    public class GetBoxSettingsResponse : PluginsBoxResponse
    {
        public long ProjectID { get; set; }
        public string[] AllowedDrawingExtension { get; set; }
        public string[] AllowedModelExtension { get; set; }
        public bool BoxUploadRequired { get; set; }
        public bool HasBoxPage { get; set; }
        public bool UploadAllHiddden { get; set; }
    }

    public class CommitUploadFile
    {
        public long BuildingModelID { get; set; }
        public long BuildingModelBaseID { get; set; }
        public long FolderID { get; set; }
        public long UploadLogID { get; set; }
        public string Filename { get; set; }
        public List<BoxFileMetadataValue> Properties { get; set; }
    }

    public class CommitUploadModel
    {
        public CommitUploadFile File { get; set; }
        public bool OnlySurroundings { get; set; }
        public bool EnableGridlines { get; set; }
        public bool EnableRooms { get; set; }
    }
}
