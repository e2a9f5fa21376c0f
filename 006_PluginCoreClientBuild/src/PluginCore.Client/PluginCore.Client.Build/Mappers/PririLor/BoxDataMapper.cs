/*
 * Turns a box API upload-data response into the internal BoxData model. Metadata definitions are
 * split by ID into three groups: drawing-only, model-only and shared. Each group goes through the
 * definition mapper with flags that set which asset types the definition is required for. Files
 * are mapped one by one with BoxFileMapper, and the status flag is copied as is.
 */
using System.Collections.Generic;
using System.Linq;

namespace Calbedex.Plugins.Core.Client.Build.Mappers
{
    internal static class BoxDataMapper
    {
        internal static Models.BoxData MapToInternal(this PluginsBoxApi.Entities.GetUploadDataResponse uploadData)
        {
            if (uploadData == null)
            {
                return null;
            }

            // Both metadata lists are read without null checks, so the response must carry them,
            // even if they are empty.
            List<PluginsBoxApi.Entities.BoxMetadataDefinition> drawingFileMetadata =
                uploadData.DrawingMetadata
                          .Where(metadata => uploadData.ModelMetadata.All(modelMetadata => modelMetadata.ID != metadata.ID))
                          .ToList();
            List<PluginsBoxApi.Entities.BoxMetadataDefinition> modelFileMetadata =
                uploadData.ModelMetadata
                          .Where(metadata => uploadData.DrawingMetadata.All(drawingMetadata => drawingMetadata.ID != metadata.ID))
                          .ToList();
            // Shared IDs keep the drawing-side definition. For drawing IDs {1,2} and model IDs
            // {2,3}, the groups are {1}, {3} and {2}, and the name and options for ID 2 come from
            // the drawing list.
            List<PluginsBoxApi.Entities.BoxMetadataDefinition> combinedMetadata =
                uploadData.DrawingMetadata
                          .Where(metadata => uploadData.ModelMetadata.Any(modelMetadata => modelMetadata.ID == metadata.ID))
                          .ToList();

            List<Interfaces.IBoxPropertyDefinition> metadataDefinitions =
                new List<Interfaces.IBoxPropertyDefinition>()
                    .Concat(drawingFileMetadata.ConvertAll(definition => definition.MapToInternal(isDrawingMetadata: true)))
                    .Concat(modelFileMetadata.ConvertAll(definition => definition.MapToInternal(isModelMetadata: true)))
                    .Concat(combinedMetadata.ConvertAll(definition =>
                                                            definition.MapToInternal(isDrawingMetadata: true,
                                                                                     isModelMetadata: true)))
                    .ToList();

            return new Models.BoxData
                   {
                       StatusRequired = uploadData.StatusRequired,
                       MetadataDefinitions = metadataDefinitions,
                       Files = uploadData.Files?.ConvertAll(PririLor.BoxFileMapper.MapToInternal)
                   };
        }
    }
}
