/*
 * Builds an internal metadata definition from a box API definition. It copies the ID, name and
 * column width, maps the list options and the metadata type, and derives the asset types it is
 * required for from two flags.
 */
using Calbedex.Plugins.Core.Client.Shared.Models;
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Client.Build.Mappers
{
    internal static class BoxMetadataDefinitionMapper
    {
        internal static Interfaces.IBoxPropertyDefinition MapToInternal(this PluginsBoxApi.Entities.BoxMetadataDefinition metadata,
                                                                        bool isDrawingMetadata = false,
                                                                        bool isModelMetadata = false)
        {
            if (metadata == null)
            {
                return null;
            }

            // The drawing flag adds DynamicBox and CalbedexModelDrawing, and the model flag adds
            // Model3D and PointCloudModel. Both flags give all four types, and neither gives an
            // empty list.
            List<FileAssetType> assetTypes = new List<FileAssetType>();
            if (isDrawingMetadata)
            {
                assetTypes.Add(FileAssetType.DynamicBox);
                assetTypes.Add(FileAssetType.CalbedexModelDrawing);
            }

            if (isModelMetadata)
            {
                assetTypes.Add(FileAssetType.Model3D);
                assetTypes.Add(FileAssetType.PointCloudModel);
            }

            return new Models.BoxMetadataDefinition
                   {
                       Id = metadata.ID,
                       Name = metadata.Name,
                       ListOptions = metadata.ListOptions?.ConvertAll(PririLor.KeyValuePairMappers.MapToInternal),
                       MetadataType = metadata.MetadataType.MapToInternal(),
                       RequiredForAssetTypes = assetTypes,
                       ColumnWidth = metadata.ColumnWidth
                   };
        }
    }
}
