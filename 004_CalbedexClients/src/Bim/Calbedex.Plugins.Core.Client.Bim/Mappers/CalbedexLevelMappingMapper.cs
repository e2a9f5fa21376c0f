/*
 * Converts level mappings between the internal CalbedexLevelMapping model and two generated client
 * types: CadPluginsClient.LevelMapping on the commit-flow side and CADClient.LevelMapping on the
 * BIM-entry side. Each of the four methods returns null for a null argument. Otherwise it builds a
 * fresh object whose Levels and ElevationMappings lists are produced with ConvertAll, calling the
 * matching per-item mapper overload on each element. A null list stays null rather than becoming
 * empty, so code reading the result must handle null Levels or ElevationMappings.
 */
using Calbedex.Shared.Geometry3D;
using Calbedex.Plugins.Core.Client.Bim.Models;

namespace Calbedex.Plugins.Core.Client.Bim.Mappers
{
    internal static class CalbedexLevelMappingMapper
    {
        /// <summary>
        /// Inbound from the commit-flow client. ConvertAll allocates new lists, so the result never
        /// shares a list instance with the generated object.
        /// </summary>
        public static CalbedexLevelMapping MapToInternal(
            this GeneratedClients.CadPluginsClient.LevelMapping levelMapping)
        {
            if (levelMapping == null)
            {
                return null;
            }

            return new CalbedexLevelMapping
            {
                Levels = levelMapping.Levels?.ConvertAll(level => level.MapToInternal()),
                ElevationMappings =
                    levelMapping.ElevationMappings?.ConvertAll(elevationMapping => elevationMapping.MapToInternal())
            };
        }

        /// <summary>
        /// Inbound from the BIM-entry client. It has the same shape as the overload above, and
        /// overload resolution on the argument type chooses between them.
        /// </summary>
        public static CalbedexLevelMapping MapToInternal(
            this GeneratedClients.CADClient.LevelMapping levelMapping)
        {
            if (levelMapping == null)
            {
                return null;
            }

            return new CalbedexLevelMapping
            {
                Levels = levelMapping.Levels?.ConvertAll(level => level.MapToInternal()),
                ElevationMappings =
                    levelMapping.ElevationMappings?.ConvertAll(elevationMapping => elevationMapping.MapToInternal())
            };
        }

        /// <summary>
        /// Inverse of the first MapToInternal overload. Each element goes through its own
        /// MapToCommitFlow, so a failure in any item mapper aborts the whole conversion.
        /// </summary>
        public static GeneratedClients.CadPluginsClient.LevelMapping MapToCommitFlow(this CalbedexLevelMapping calbedexLevelMapping)
        {
            if (calbedexLevelMapping == null)
            {
                return null;
            }

            return new GeneratedClients.CadPluginsClient.LevelMapping
            {
                Levels = calbedexLevelMapping.Levels?.ConvertAll(level => level.MapToCommitFlow()),
                ElevationMappings =
                    calbedexLevelMapping.ElevationMappings?.ConvertAll(elevationMapping => elevationMapping.MapToCommitFlow())
            };
        }

        /// <summary>
        /// Inverse of the CADClient overload, producing the BIM-entry wire type.
        /// </summary>
        public static GeneratedClients.CADClient.LevelMapping MapToBimEntry(this CalbedexLevelMapping calbedexLevelMapping)
        {
            if (calbedexLevelMapping == null)
            {
                return null;
            }

            return new GeneratedClients.CADClient.LevelMapping
            {
                Levels = calbedexLevelMapping.Levels?.ConvertAll(level => level.MapToBimEntry()),
                ElevationMappings =
                    calbedexLevelMapping.ElevationMappings?.ConvertAll(elevationMapping => elevationMapping.MapToBimEntry())
            };
        }
    }
}
