/*
 * Converts a client box validation file model into the box API entity, field by field.
 */
namespace Calbedex.Plugins.Core.Client.Build.Mappers
{
    internal static class BoxValidateFileMapper
    {
        internal static PluginsBoxApi.Entities.BoxValidateFile MapToBoxDto(this Models.BoxValidateFile boxValidateFile)
        {
            // Null input maps to null instead of throwing.
            if (boxValidateFile == null)
            {
                return null;
            }

            return new PluginsBoxApi.Entities.BoxValidateFile
                   {
                       Name = boxValidateFile.Name,
                       BuildingModelId = boxValidateFile.BuildingModelId,
                       FolderId = boxValidateFile.FolderId,
                       Metadata = boxValidateFile.Metadata?.ConvertAll(BoxFileMetadataValueMapper.MapToBoxDto),
                       ModelFile = boxValidateFile.ModelFile
                   };
        }
    }
}
