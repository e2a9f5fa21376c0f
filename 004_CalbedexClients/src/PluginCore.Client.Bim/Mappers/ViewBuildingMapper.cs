/*
 * Converts building headers (id, base id, name, cache path and tag) between the internal
 * Models.ViewBuilding and both generated ViewBuilding types, aliased as ViewBuildingCommitFlow and
 * ViewBuildingBimEntry. The two generated shapes share field names, so the four methods are the
 * same copy apart from the source or target type. The only renaming is BuildingID and BaseID to
 * BuildingId and BaseId, and every method returns null for null input.
 */
using ViewBuildingCommitFlow = Calbedex.Plugins.Core.Client.Bim.GeneratedClients.CadPluginsClient.ViewBuilding;
using ViewBuildingBimEntry = Calbedex.Plugins.Core.Client.Bim.GeneratedClients.CADClient.ViewBuilding;

namespace Calbedex.Plugins.Core.Client.Bim.Mappers
{
    internal static class ViewBuildingMapper
    {
        public static Models.ViewBuilding MapToInternal(this ViewBuildingCommitFlow viewBuilding)
        {
            if (viewBuilding == null)
            {
                return null;
            }

            return new Models.ViewBuilding
            {
                BuildingId = viewBuilding.BuildingID,
                BaseId = viewBuilding.BaseID,
                Name = viewBuilding.Name,
                CachePath = viewBuilding.CachePath,
                Tag = viewBuilding.Tag,
            };
        }

        /// <summary>
        /// Keep this overload in step with the one above: a field added to one and not the other
        /// makes buildings read from the two clients differ.
        /// </summary>
        public static Models.ViewBuilding MapToInternal(this ViewBuildingBimEntry viewBuilding)
        {
            if (viewBuilding == null)
            {
                return null;
            }

            return new Models.ViewBuilding
            {
                BuildingId = viewBuilding.BuildingID,
                BaseId = viewBuilding.BaseID,
                Name = viewBuilding.Name,
                CachePath = viewBuilding.CachePath,
                Tag = viewBuilding.Tag
            };
        }

        public static ViewBuildingCommitFlow MapToCommitFlow(this Models.ViewBuilding viewBuilding)
        {
            if (viewBuilding == null)
            {
                return null;
            }

            return new ViewBuildingCommitFlow
            {
                BuildingID = viewBuilding.BuildingId,
                BaseID = viewBuilding.BaseId,
                Name = viewBuilding.Name,
                CachePath = viewBuilding.CachePath,
                Tag = viewBuilding.Tag,
            };
        }

        /// <summary>
        /// Outbound to CADClient. Together with MapToCommitFlow it makes each client's round trip
        /// keep all five fields.
        /// </summary>
        public static ViewBuildingBimEntry MapToBimEntry(this Models.ViewBuilding viewBuilding)
        {
            if (viewBuilding == null)
            {
                return null;
            }

            return new ViewBuildingBimEntry
            {
                BuildingID = viewBuilding.BuildingId,
                BaseID = viewBuilding.BaseId,
                Name = viewBuilding.Name,
                CachePath = viewBuilding.CachePath,
                Tag = viewBuilding.Tag,
            };
        }
    }
}
