/*
 * Converts elevation mapping records between the two generated client namespaces and the internal
 * Models.ElevationMapping. The two MapToInternal overloads read from CadPluginsClient and
 * CADClient respectively. MapToCommitFlow writes the CadPluginsClient shape and MapToBimEntry
 * writes the CADClient shape. Every method returns null for a null input instead of throwing. Only
 * Elevation and the external identifier are carried across, and the identifier's casing changes
 * between ExternalID and ExternalId.
 */
using CadPluginsClient = Calbedex.Plugins.Core.Client.Bim.GeneratedClients.CadPluginsClient;
using CADClient = Calbedex.Plugins.Core.Client.Bim.GeneratedClients.CADClient;
using Models = Calbedex.Plugins.Core.Client.Bim.Models;

namespace Calbedex.Plugins.Core.Client.Bim.Mappers
{
    internal static class ElevationMappingMapper
    {
        /// <summary>
        /// Extension methods can be called on a null reference, so callers may write
        /// value.MapToInternal() without checking for null first. C# picks this overload or the
        /// CADClient one from the argument's static type.
        /// </summary>
        public static Models.ElevationMapping MapToInternal(this CadPluginsClient.ResponseLevelsElevationMapping elevationMapping)
        {
            if (elevationMapping == null)
            {
                return null;
            }
            var mappedObject = new Models.ElevationMapping()
            {
                Elevation = elevationMapping.Elevation,
                ExternalId = elevationMapping.ExternalID,
            };
            return mappedObject;
        }

        /// <summary>
        /// Same body as the CadPluginsClient overload. A property added to either response type
        /// needs a line here as well, or it is silently dropped.
        /// </summary>
        public static Models.ElevationMapping MapToInternal(this CADClient.ResponseLevelsElevationMapping elevationMapping)
        {
            if (elevationMapping == null)
            {
                return null;
            }
            var mappedObject = new Models.ElevationMapping()
            {
                Elevation = elevationMapping.Elevation,
                ExternalId = elevationMapping.ExternalID,
            };
            return mappedObject;
        }

        /// <summary>
        /// Inverse of the CadPluginsClient overload, so mapping a value in and back out reproduces
        /// Elevation and the identifier.
        /// </summary>
        public static CadPluginsClient.ResponseLevelsElevationMapping MapToCommitFlow(this Models.ElevationMapping elevationMapping)
        {
            if (elevationMapping == null)
            {
                return null;
            }
            var mappedObject = new CadPluginsClient.ResponseLevelsElevationMapping()
            {
                Elevation = elevationMapping.Elevation,
                ExternalID = elevationMapping.ExternalId,
            };
            return mappedObject;
        }

        /// <summary>
        /// Targets the CADClient type, the counterpart of MapToCommitFlow.
        /// </summary>
        public static CADClient.ResponseLevelsElevationMapping MapToBimEntry(this Models.ElevationMapping elevationMapping)
        {
            if (elevationMapping == null)
            {
                return null;
            }
            var mappedObject = new CADClient.ResponseLevelsElevationMapping()
            {
                Elevation = elevationMapping.Elevation,
                ExternalID = elevationMapping.ExternalId,
            };
            return mappedObject;
        }
    }
}
