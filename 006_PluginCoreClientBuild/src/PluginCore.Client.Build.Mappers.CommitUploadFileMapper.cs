/*
 * Converts the client's commit upload file model into the box API's CommitUploadFile entity. The
 * identifiers and file name are copied field by field, and each metadata property is converted
 * through BoxFileMetadataValueMapper.
 */
using PluginsBoxApi.Entities;

namespace Calbedex.Plugins.Core.Client.Build.Mappers
{
    internal static class CommitUploadFileMapper
    {
        internal static CommitUploadFile MapToBoxDto(this Models.CommitUploadFile file)
        {
            if (file == null)
            {
                return null;
            }

            return new CommitUploadFile
            {
                BuildingModelID = file.BuildingModelId,
                BuildingModelBaseID = file.BuildingModelBaseId,
                FolderID = file.FolderId,
                UploadLogID = file.UploadLogId,
                Filename = file.Filename,
                Properties = file.Properties?.ConvertAll(BoxFileMetadataValueMapper.MapToBoxDto)
            };
        }
    }
}
