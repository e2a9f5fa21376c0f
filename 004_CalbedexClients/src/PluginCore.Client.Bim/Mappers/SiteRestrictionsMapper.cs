/*
 * Converts site quotas and feature flags between the two generated client shapes and the internal
 * Models.SiteRestrictions. Every method returns null for null input and copies fields one by one,
 * renaming Surroundings, Rooms and Gridlines to their Has-prefixed internal names. The CADClient
 * path is narrower: reading from it sets HasRooms and HasGridlines to false, and writing to it
 * drops them. A value passed out and back through CADClient therefore loses those two flags, while
 * the CadPluginsClient path keeps all nine fields.
 */
using static Calbedex.Plugins.Core.Client.Bim.GeneratedClients.CADClient;

namespace Calbedex.Plugins.Core.Client.Bim.Mappers
{
    internal static class SiteRestrictionsMapper
    {
        public static Models.SiteRestrictions MapToInternal(this GeneratedClients.CadPluginsClient.SiteRestrictions siteRestrictions)
        {
            if (siteRestrictions == null)
            {
                return null;
            }

            return new Models.SiteRestrictions
            {
                MaxBuildingPolygons = siteRestrictions.MaxBuildingPolygons,
                UsedBuildingPolygons = siteRestrictions.UsedBuildingPolygons,
                MaxDrawings = siteRestrictions.MaxDrawings,
                UsedDrawings = siteRestrictions.UsedDrawings,
                HasElements = siteRestrictions.HasElements,
                HasSurroundings = siteRestrictions.Surroundings,
                HasRooms = siteRestrictions.Rooms,
                HasGridlines = siteRestrictions.Gridlines,
                LevelsAllowed = siteRestrictions.LevelsAllowed,
            };
        }

        /// <summary>
        /// Reads the CADClient variant. It maps every field the CadPluginsClient overload does
        /// except rooms and gridlines, which are set to false here rather than read from the
        /// source.
        /// </summary>
        public static Models.SiteRestrictions MapToInternal(this GeneratedClients.CADClient.SiteRestrictions siteRestrictions)
        {
            if (siteRestrictions == null)
            {
                return null;
            }

            return new Models.SiteRestrictions
            {
                MaxBuildingPolygons = siteRestrictions.MaxBuildingPolygons,
                UsedBuildingPolygons = siteRestrictions.UsedBuildingPolygons,
                MaxDrawings = siteRestrictions.MaxDrawings,
                UsedDrawings = siteRestrictions.UsedDrawings,
                HasElements = siteRestrictions.HasElements,
                HasSurroundings = siteRestrictions.Surroundings,
                HasRooms = false,
                HasGridlines = false,
                LevelsAllowed = siteRestrictions.LevelsAllowed,
            };
        }

        /// <summary>
        /// Exact inverse of the first MapToInternal, field for field, so mapping in and back out
        /// through CadPluginsClient keeps every value.
        /// </summary>
        public static GeneratedClients.CadPluginsClient.SiteRestrictions MapToCommitFlow(this Models.SiteRestrictions siteRestrictions)
        {
            if (siteRestrictions == null)
            {
                return null;
            }

            return new GeneratedClients.CadPluginsClient.SiteRestrictions
            {
                MaxBuildingPolygons = siteRestrictions.MaxBuildingPolygons,
                UsedBuildingPolygons = siteRestrictions.UsedBuildingPolygons,
                MaxDrawings = siteRestrictions.MaxDrawings,
                UsedDrawings = siteRestrictions.UsedDrawings,
                HasElements = siteRestrictions.HasElements,
                Surroundings = siteRestrictions.HasSurroundings,
                Rooms = siteRestrictions.HasRooms,
                Gridlines = siteRestrictions.HasGridlines,
                LevelsAllowed = siteRestrictions.LevelsAllowed,
            };
        }

        /// <summary>
        /// Writes the CADClient variant without HasRooms and HasGridlines. The unqualified
        /// SiteRestrictions here resolves through the using static import of CADClient.
        /// </summary>
        public static SiteRestrictions MapToBimEntry(this Models.SiteRestrictions siteRestrictions)
        {
            if (siteRestrictions == null)
            {
                return null;
            }

            return new SiteRestrictions
            {
                MaxBuildingPolygons = siteRestrictions.MaxBuildingPolygons,
                UsedBuildingPolygons = siteRestrictions.UsedBuildingPolygons,
                MaxDrawings = siteRestrictions.MaxDrawings,
                UsedDrawings = siteRestrictions.UsedDrawings,
                HasElements = siteRestrictions.HasElements,
                Surroundings = siteRestrictions.HasSurroundings,
                LevelsAllowed = siteRestrictions.LevelsAllowed,
            };
        }
    }
}
