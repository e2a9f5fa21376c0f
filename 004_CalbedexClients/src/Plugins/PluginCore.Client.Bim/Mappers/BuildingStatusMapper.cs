/*
 * Maps BuildingStatus between the internal model and both generated clients. Two MapToInternal
 * overloads read the CadPluginsClient and CADClient shapes, MapToCommitFlow writes the
 * CadPluginsClient shape and MapToBimEntry writes the CADClient shape. All four methods return
 * null for null input and copy Name and StatusDetail unchanged. They move the generated
 * SiteRightsID to and from the internal SiteRightsId, and hand Status to a separate enum mapper.
 */
using CadBimClient = Calbedex.Plugins.Core.Client.Bim.GeneratedClients.CADClient;
using CadPluginsClient = Calbedex.Plugins.Core.Client.Bim.GeneratedClients.CadPluginsClient;
using InternalModels = Calbedex.Plugins.Core.Client.Bim.Models;

namespace Calbedex.Plugins.Core.Client.Bim.Mappers
{
    internal static class BuildingStatusMapper
    {
        /// <summary>
        /// Status has no null guard. It is always converted by the MapToInternal overload that
        /// matches its generated type.
        /// </summary>
        public static InternalModels.BuildingStatus? MapToInternal(
            this CadPluginsClient.BuildingStatus? buildingStatus)
            => buildingStatus != null
                ? new InternalModels.BuildingStatus
                {
                    Name = buildingStatus.Name,
                    Status = buildingStatus.Status.MapToInternal(),
                    StatusDetail = buildingStatus.StatusDetail,
                    SiteRightsId = buildingStatus.SiteRightsID,
                }
                : null;

        /// <summary>
        /// Copies the same fields as the overload above. Overload resolution on the receiver's type
        /// picks this version for CADClient objects, so callers need no cast.
        /// </summary>
        public static InternalModels.BuildingStatus? MapToInternal(
            this CadBimClient.BuildingStatus? buildingStatus)
            => buildingStatus != null
                ? new InternalModels.BuildingStatus
                {
                    Name = buildingStatus.Name,
                    Status = buildingStatus.Status.MapToInternal(),
                    StatusDetail = buildingStatus.StatusDetail,
                    SiteRightsId = buildingStatus.SiteRightsID,
                }
                : null;

        public static CadPluginsClient.BuildingStatus? MapToCommitFlow(
            this InternalModels.BuildingStatus? buildingStatus)
            => buildingStatus != null
                ? new CadPluginsClient.BuildingStatus
                {
                    Name = buildingStatus.Name,
                    Status = buildingStatus.Status.MapToCommitFlow(),
                    StatusDetail = buildingStatus.StatusDetail,
                    SiteRightsID = buildingStatus.SiteRightsId,
                }
                : null;

        /// <summary>
        /// Status is converted with MapToBimEntry, which produces the CADClient form, while
        /// MapToCommitFlow above converts it with the CadPluginsClient mapper.
        /// </summary>
        public static CadBimClient.BuildingStatus? MapToBimEntry(
            this InternalModels.BuildingStatus? buildingStatus)
            => buildingStatus != null
                ? new CadBimClient.BuildingStatus
                {
                    Name = buildingStatus.Name,
                    Status = buildingStatus.Status.MapToBimEntry(),
                    StatusDetail = buildingStatus.StatusDetail,
                    SiteRightsID = buildingStatus.SiteRightsId,
                }
                : null;
    }
}
