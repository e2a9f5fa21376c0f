/*
 * Converts BuildingModel3dUpload between the CadPluginsClient shape and the internal model, in
 * both directions, returning null for null input. UploadInfo goes through its own mapper only when
 * present. PolygonCount, RoomCount and GrossPolygonCount are copied as they are, so the two
 * methods mirror each other field for field.
 */
using GeneratedHttpClient = Calbedex.Plugins.Core.Client.Bim.GeneratedClients.CadPluginsClient;
using InternalModel = Calbedex.Plugins.Core.Client.Bim.Models;

namespace Calbedex.Plugins.Core.Client.Bim.Mappers
{
    internal static class BuildingModel3dUploadMapper
    {
        public static InternalModel.BuildingModel3dUpload? MapToInternal(
            this GeneratedHttpClient.BuildingModel3dUpload? buildingModel3dUpload)
            => buildingModel3dUpload != null
                ? new InternalModel.BuildingModel3dUpload
                {
                    UploadInfo = buildingModel3dUpload.UploadInfo?.MapToInternal(),
                    PolygonCount = buildingModel3dUpload.PolygonCount,
                    RoomCount = buildingModel3dUpload.RoomCount,
                    GrossPolygonCount = buildingModel3dUpload.GrossPolygonCount,
                }
                : null;

        /// <summary>
        /// Mirrors MapToInternal: a null UploadInfo on the internal model stays null on the
        /// generated object, and the three counts are copied unchanged.
        /// </summary>
        public static GeneratedHttpClient.BuildingModel3dUpload? MapToCommitFlow(
            this InternalModel.BuildingModel3dUpload? buildingModel3dUpload)
            => buildingModel3dUpload != null
                ? new GeneratedHttpClient.BuildingModel3dUpload
                {
                    UploadInfo = buildingModel3dUpload.UploadInfo?.MapToCommitFlow(),
                    PolygonCount = buildingModel3dUpload.PolygonCount,
                    RoomCount = buildingModel3dUpload.RoomCount,
                    GrossPolygonCount = buildingModel3dUpload.GrossPolygonCount,
                }
                : null;
    }
}
