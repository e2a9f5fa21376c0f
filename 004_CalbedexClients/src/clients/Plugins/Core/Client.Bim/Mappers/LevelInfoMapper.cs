/*
 * Maps level descriptions between both generated client namespaces and the internal
 * Models.LevelInfo. The two MapToInternal overloads read from CadPluginsClient and CADClient,
 * MapToCommitFlow writes the CadPluginsClient shape and MapToBimEntry writes the CADClient shape.
 * Scalar fields are copied directly. UserType goes through LevelUserTypeMapper, whose switches
 * throw on values they have no case for. A null level maps to null.
 */
using CadPluginsClient = Calbedex.Plugins.Core.Client.Bim.GeneratedClients.CadPluginsClient;
using CADClient = Calbedex.Plugins.Core.Client.Bim.GeneratedClients.CADClient;
using Models = Calbedex.Plugins.Core.Client.Bim.Models;

namespace Calbedex.Plugins.Core.Client.Bim.Mappers
{
    internal static class LevelInfoMapper
    {
        public static Models.LevelInfo MapToInternal(this CadPluginsClient.LevelInfo levelInfo)
        {
            if (levelInfo == null)
            {
                return null;
            }
            var mappedObject = new Models.LevelInfo()
            {
                ExternalId = levelInfo.ExternalID,
                Name = levelInfo.Name,
                Elevation = levelInfo.Elevation,
                Has3D = levelInfo.Has3D,
                DefaultDrawingExternalId = levelInfo.DefaultDrawingExternalID,
                UserType = levelInfo.UserType.MapToInternal(),
            };
            return mappedObject;
        }

        public static Models.LevelInfo MapToInternal(this CADClient.LevelInfo levelInfo)
        {
            if (levelInfo == null)
            {
                return null;
            }
            var mappedObject = new Models.LevelInfo()
            {
                ExternalId = levelInfo.ExternalID,
                Name = levelInfo.Name,
                Elevation = levelInfo.Elevation,
                Has3D = levelInfo.Has3D,
                DefaultDrawingExternalId = levelInfo.DefaultDrawingExternalID,
                UserType = levelInfo.UserType.MapToInternal(),
            };
            return mappedObject;
        }

        public static CadPluginsClient.LevelInfo MapToCommitFlow(this Models.LevelInfo levelInfo)
        {
            if (levelInfo == null)
            {
                return null;
            }
            var mappedObject = new CadPluginsClient.LevelInfo()
            {
                ExternalID = levelInfo.ExternalId,
                Name = levelInfo.Name,
                Elevation = levelInfo.Elevation,
                Has3D = levelInfo.Has3D,
                DefaultDrawingExternalID = levelInfo.DefaultDrawingExternalId,
                UserType = levelInfo.UserType.MapToCommitFlow(),
            };
            return mappedObject;
        }

        public static CADClient.LevelInfo MapToBimEntry(this Models.LevelInfo levelInfo)
        {
            if (levelInfo == null)
            {
                return null;
            }
            var mappedObject = new CADClient.LevelInfo()
            {
                ExternalID = levelInfo.ExternalId,
                Name = levelInfo.Name,
                Elevation = levelInfo.Elevation,
                Has3D = levelInfo.Has3D,
                DefaultDrawingExternalID = levelInfo.DefaultDrawingExternalId,
                UserType = levelInfo.UserType.MapToBimEntry(),
            };
            return mappedObject;
        }
    }
}
