/*
 * Converts folder records into the client BoxFolder model from two sources: the PririLor service's
 * PririLorFolder and the box API's Folder. Both overloads return null for null input.
 */
using static Calbedex.Plugins.Core.Client.Build.GeneratedClients.PririLorServiceClient;
using Calbedex.Plugins.Core.Client.Build.Models;
using Calbedex.Shared.RPC;

namespace Calbedex.Plugins.Core.Client.Build.Mappers.PririLor
{
    internal static class BoxFolderMapper
    {
        /// <summary>
        /// The service folder already carries RPC ids and metadata id lists, so every field is
        /// assigned directly.
        /// </summary>
        internal static BoxFolder MapToInternal(this PririLorFolder folder)
        {
            if (folder == null)
            {
                return null;
            }

            return new BoxFolder
            {
                Name = folder.Name,
                HasWritePermission = folder.HasWritePermission,
                Id = folder.ID,
                ParentId = folder.ParentID,
                RequiredDrawingMetadata = folder.RequiredDrawingMetadata,
                RequiredModelMetadata = folder.RequiredModelMetadata
            };
        }

        /// <summary>
        /// This overload has no this modifier, so it is not an extension method and must be called
        /// as BoxFolderMapper.MapToInternal(folder).
        /// </summary>
        internal static BoxFolder MapToInternal(PluginsBoxApi.Entities.Folder folder)
        {
            if (folder == null)
            {
                return null;
            }

            // Ids are cast to RPC_ID, and the parent id to RPC_ID? so that a missing parent can
            // stay null. CanWrite becomes HasWritePermission, and both required-metadata lists are
            // converted through ConvertToRPC_IDs.
            return new BoxFolder
            {
                Name = folder.Name,
                HasWritePermission = folder.CanWrite,
                Id = (RPC_ID) folder.ID,
                ParentId = (RPC_ID?) folder.ParentID,
                RequiredDrawingMetadata = folder.RequiredDrawingMetadata.ConvertToRPC_IDs(),
                RequiredModelMetadata = folder.RequiredModelMetadata.ConvertToRPC_IDs()
            };
        }
    }
}
