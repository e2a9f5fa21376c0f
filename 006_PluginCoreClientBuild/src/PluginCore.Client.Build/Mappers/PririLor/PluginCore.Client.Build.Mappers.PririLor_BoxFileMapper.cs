/*
 * Converts file records from three sources into the client PririLorFile or BoxFile models: the
 * PririLor CAD box file, the generated client's PririLorFile and the box API's BoxFile. A fourth
 * method converts a PririLorFile back to the generated client type. Properties, status key/value
 * pairs and metadata are converted element by element through the property, key/value and metadata
 * mappers.
 */
using System;
using static Calbedex.Plugins.Core.Client.Build.GeneratedClients.PririLorServiceClient;
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Shared.RPC;
using PluginsBoxApi.Entities;
using PririLorFile = Calbedex.Plugins.Core.Client.Build.Models.PririLor.PririLorFile;

namespace Calbedex.Plugins.Core.Client.Build.Mappers.PririLor
{
    internal static class BoxFileMapper
    {
        /// <summary>
        /// This is the only overload that also fills AssetTypeDropdown and StatusDropdown, through
        /// their own MapToInternal extensions. Null Properties or SelectableStatusKeyValues lists
        /// stay null.
        /// </summary>
        internal static PririLorFile MapToInternal(this CAD_BoxFile boxFile)
        {
            if (boxFile == null)
            {
                return null;
            }

            return new PririLorFile
            {
                Name = boxFile.Name,
                ExistingBoxName = boxFile.ExistingBoxName,
                ExternalId = boxFile.ExternalID,
                MasterId = boxFile.MasterID,
                AreaFileId = boxFile.AreaFileID,
                FolderId = boxFile.FolderID,
                Version = boxFile.Version,
                ModelFile = boxFile.ModelFile,
                AssetTypeName = boxFile.AssetTypeName,
                Properties = boxFile.Properties?.ConvertAll(BoxPropertyMapper.MapToInternalValue),
                StatusCodeRequired = boxFile.StatusCodeRequired,
                SelectableStatusKeyValues = boxFile.SelectableStatusKeyValues
                                                   ?.ConvertAll(KeyValuePairMappers.MapToInternal),
                SelectedStatusId = boxFile.SelectedStatusID,
                Path = boxFile.Path,
                AssetTypeDropdown = boxFile.AssetTypeDropdown.MapToInternal(),
                StatusDropdown = boxFile.StatusDropdown.MapToInternal()
            };
        }

        /// <summary>
        /// Copies the same fields as the CAD_BoxFile overload but leaves AssetTypeDropdown and
        /// StatusDropdown at their defaults.
        /// </summary>
        internal static PririLorFile MapToInternal(this GeneratedClients.PririLorServiceClient.PririLorFile boxFile)
        {
            if (boxFile == null)
            {
                return null;
            }

            return new PririLorFile
            {
                Name = boxFile.Name,
                ExistingBoxName = boxFile.ExistingBoxName,
                ExternalId = boxFile.ExternalID,
                MasterId = boxFile.MasterID,
                AreaFileId = boxFile.AreaFileID,
                FolderId = boxFile.FolderID,
                Version = boxFile.Version,
                ModelFile = boxFile.ModelFile,
                AssetTypeName = boxFile.AssetTypeName,
                Properties = boxFile.Properties?.ConvertAll(BoxPropertyMapper.MapToInternalValue),
                StatusCodeRequired = boxFile.StatusCodeRequired,
                SelectableStatusKeyValues = boxFile.SelectableStatusKeyValues?.ConvertAll(KeyValuePairMappers
                                                                                              .MapToInternal),
                SelectedStatusId = boxFile.SelectedStatusID,
                Path = boxFile.Path
            };
        }

        /// <summary>
        /// Builds the simpler BoxFile model from the box API entity, supplying fallbacks for ids
        /// the API may omit.
        /// </summary>
        internal static Models.BoxFile MapToInternal(this PluginsBoxApi.Entities.BoxFile boxFile)
        {
            if (boxFile == null)
            {
                return null;
            }

            // A missing MasterID becomes 0 before the cast to RPC_ID, and a missing FolderID
            // becomes -1. An entity with both ids null therefore maps to MasterId 0 and FolderId
            // -1, so callers can test these values instead of nulls.
            return new Models.BoxFile
            {
                MasterId = (RPC_ID) (boxFile.MasterID ?? 0),
                ExternalId = boxFile.ExternalID,
                FolderId = boxFile.FolderID ?? -1,
                Name = boxFile.Name,
                Version = boxFile.Version,
                Path = boxFile.Path,
                Metadata = boxFile.Metadata?.ConvertAll(BoxFileMetadataValueMapper.MapToInternal)
            };
        }

        /// <summary>
        /// Reverses the generated-client overload of MapToInternal, field for field, and does not
        /// carry the dropdowns.
        /// </summary>
        internal static GeneratedClients.PririLorServiceClient.PririLorFile MapToPririLorFile(this PririLorFile pririLorFile)
        {
            if (pririLorFile == null)
            {
                return null;
            }

            // Each property is cast to BoxProperty in an intermediate list before
            // MapToPririLorProperty converts it. If Properties is null, the null-conditional
            // operator skips both ConvertAll calls and the result is null.
            return new GeneratedClients.PririLorServiceClient.PririLorFile
            {
                Name = pririLorFile.Name,
                ExistingBoxName = pririLorFile.ExistingBoxName,
                ExternalID = pririLorFile.ExternalId,
                MasterID = pririLorFile.MasterId,
                AreaFileID = pririLorFile.AreaFileId,
                FolderID = pririLorFile.FolderId,
                Version = pririLorFile.Version,
                ModelFile = pririLorFile.ModelFile,
                AssetTypeName = pririLorFile.AssetTypeName,
                Properties = pririLorFile.Properties?.ConvertAll(x => (BoxProperty) x).ConvertAll(BoxPropertyMapper.MapToPririLorProperty),
                StatusCodeRequired = pririLorFile.StatusCodeRequired,
                SelectableStatusKeyValues = pririLorFile.SelectableStatusKeyValues
                                                      ?.ConvertAll(KeyValuePairMappers.MapToKeyValueRPC_IDString),
                SelectedStatusID = pririLorFile.SelectedStatusId,
                Path = pririLorFile.Path
            };
        }
    }
}
