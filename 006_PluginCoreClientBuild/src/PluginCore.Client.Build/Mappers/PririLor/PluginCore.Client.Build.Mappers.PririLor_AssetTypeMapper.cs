/*
 * Translates asset types between the PririLor service's two coarse AssetTypeEnum values and the
 * finer client FileAssetType values. Going inward, each service type expands into several client
 * types. Going outward, the client types collapse back into one service type each.
 */
using System.Collections.Generic;
using System.Linq;
using static Calbedex.Plugins.Core.Client.Build.GeneratedClients.PririLorServiceClient;
using Calbedex.Plugins.Core.Client.Shared.Exceptions;
using Calbedex.Plugins.Core.Client.Shared.Models;

namespace Calbedex.Plugins.Core.Client.Build.Mappers.PririLor
{
    internal static class AssetTypeMapper
    {
        /// <summary>
        /// Each service value yields a small list, and SelectMany flattens these lists. Distinct
        /// then drops repeats while keeping first-seen order. For example, [Drawing, Model,
        /// Drawing] gives [DynamicBox, CalbedexModelDrawing, Model3D, PointCloudModel]. Any value
        /// other than Drawing or Model adds FileAssetType.Unknown, so the result can hold Unknown
        /// at most once.
        /// </summary>
        internal static List<FileAssetType> MapToInternal(this List<AssetTypeEnum> assetTypes)
        {
            return assetTypes
                   .SelectMany<AssetTypeEnum, FileAssetType>(assetType =>
                    {
                        switch (assetType)
                        {
                            case AssetTypeEnum.Drawing:
                                return new List<FileAssetType>
                                {
                                    FileAssetType.DynamicBox,
                                    FileAssetType.CalbedexModelDrawing,
                                };
                            case AssetTypeEnum.Model:
                                return new List<FileAssetType>
                                {
                                    FileAssetType.Model3D,
                                    FileAssetType.PointCloudModel,
                                };
                            default:
                                return new List<FileAssetType>
                                {
                                    FileAssetType.Unknown
                                };
                        }
                    })
                   .Distinct()
                   .ToList();
        }

        /// <summary>
        /// Maps element by element with no Distinct, so duplicates remain. For example,
        /// [DynamicBox, CalbedexModelDrawing] gives [Drawing, Drawing].
        /// </summary>
        internal static List<AssetTypeEnum> MapToPririLor(this List<FileAssetType> assetTypes)
        {
            return assetTypes
                   .Select(assetType =>
                    {
                        switch (assetType)
                        {
                            case FileAssetType.DynamicBox:
                            case FileAssetType.CalbedexModelDrawing:
                                return AssetTypeEnum.Drawing;
                            case FileAssetType.Model3D:
                            case FileAssetType.PointCloudModel:
                                return AssetTypeEnum.Model;
                            // FileAssetType.Unknown and any other unlisted value throw. A list
                            // that MapToInternal produced from an unrecognised service value
                            // cannot be mapped back.
                            default:
                                throw new UnknownEnumMappingException(assetType);
                        }
                    })
                   .ToList();
        }
    }
}
