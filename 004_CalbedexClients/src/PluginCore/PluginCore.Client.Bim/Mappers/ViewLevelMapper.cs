/*
 * Maps view levels between the internal ViewLevel model and two generated client types with the
 * same field set, one under CadPluginsClient and one under CADClient. The two MapToInternal
 * overloads read from either source, while MapToCommitFlow writes to CadPluginsClient and
 * MapToBimEntry writes to CADClient. Each method returns null for a null level. UserType is not
 * copied as is but converted through the matching mapper call for the target side.
 */
using Calbedex.Plugins.Core.Client.Bim.Models;

namespace Calbedex.Plugins.Core.Client.Bim.Mappers
{
    internal static class ViewLevelMapper
    {
        /// <summary>
        /// Overload resolution picks this version or the CADClient one by the argument's static
        /// type. Their bodies are identical, so a change to one has to be made to the other.
        /// </summary>
        public static ViewLevel MapToInternal(this GeneratedClients.CadPluginsClient.ViewLevel viewLevel)
        {
            if (viewLevel == null)
            {
                return null;
            }

            return new ViewLevel
            {
                Name = viewLevel.Name,
                ExternalId = viewLevel.ExternalID,
                Elevation = viewLevel.Elevation,
                DefaultDrawingName = viewLevel.DefaultDrawingName,
                DefaultDrawingExternalId = viewLevel.DefaultDrawingExternalID,
                UserType = viewLevel.UserType.MapToInternal()
            };
        }

        public static ViewLevel MapToInternal(this GeneratedClients.CADClient.ViewLevel viewLevel)
        {
            if (viewLevel == null)
            {
                return null;
            }

            return new ViewLevel
            {
                Name = viewLevel.Name,
                ExternalId = viewLevel.ExternalID,
                Elevation = viewLevel.Elevation,
                DefaultDrawingName = viewLevel.DefaultDrawingName,
                DefaultDrawingExternalId = viewLevel.DefaultDrawingExternalID,
                UserType = viewLevel.UserType.MapToInternal()
            };
        }

        public static GeneratedClients.CadPluginsClient.ViewLevel MapToCommitFlow(this ViewLevel viewLevel)
        {
            if (viewLevel == null)
            {
                return null;
            }

            return new GeneratedClients.CadPluginsClient.ViewLevel
            {
                Name = viewLevel.Name,
                ExternalID = viewLevel.ExternalId,
                Elevation = viewLevel.Elevation,
                DefaultDrawingName = viewLevel.DefaultDrawingName,
                DefaultDrawingExternalID = viewLevel.DefaultDrawingExternalId,
                UserType = viewLevel.UserType.MapToCommitFlow()
            };
        }

        public static GeneratedClients.CADClient.ViewLevel MapToBimEntry(this ViewLevel viewLevel)
        {
            if (viewLevel == null)
            {
                return null;
            }

            return new GeneratedClients.CADClient.ViewLevel
            {
                Name = viewLevel.Name,
                ExternalID = viewLevel.ExternalId,
                Elevation = viewLevel.Elevation,
                DefaultDrawingName = viewLevel.DefaultDrawingName,
                DefaultDrawingExternalID = viewLevel.DefaultDrawingExternalId,
                UserType = viewLevel.UserType.MapToBimEntry()
            };
        }
    }
}
