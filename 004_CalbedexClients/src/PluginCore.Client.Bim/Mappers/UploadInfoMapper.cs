/*
 * Copies upload descriptions field for field in each direction between the CadPluginsClient type
 * and the internal model: the slot GUID, file name and external id, geometry selection, bounding
 * volume and DbeData. Null input yields null. Any field added to either type must be copied in
 * both methods, or it silently drops out on the way through.
 */
namespace Calbedex.Plugins.Core.Client.Bim.Mappers
{
    internal static class UploadInfoMapper
    {
        public static Models.UploadInfo MapToInternal(this GeneratedClients.CadPluginsClient.UploadInfo uploadInfo)
        {
            if (uploadInfo == null)
            {
                return null;
            }

            return new Models.UploadInfo
            {
                UploadSlotGuid = uploadInfo.UploadSlotGuid,
                FileName = uploadInfo.FileName,
                FileExternalId = uploadInfo.FileExternalId,
                GeometrySelection = uploadInfo.GeometrySelection,
                BoundingVolume = uploadInfo.BoundingVolume,
                DbeData = uploadInfo.DbeData,
            };
        }

        public static GeneratedClients.CadPluginsClient.UploadInfo MapToCommitFlow(this Models.UploadInfo uploadInfo)
        {
            if (uploadInfo == null)
            {
                return null;
            }

            return new GeneratedClients.CadPluginsClient.UploadInfo
            {
                UploadSlotGuid = uploadInfo.UploadSlotGuid,
                FileName = uploadInfo.FileName,
                FileExternalId = uploadInfo.FileExternalId,
                GeometrySelection = uploadInfo.GeometrySelection,
                BoundingVolume = uploadInfo.BoundingVolume,
                DbeData = uploadInfo.DbeData,
            };
        }
    }
}
