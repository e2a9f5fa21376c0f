/*
 * Converts fragment info records between the CADClient type and the internal model in both
 * directions. Each direction copies the file identity, geometry, count and payload fields. It also
 * converts the nested Drawing through the extension mapper that matches its type. A null record
 * maps to null.
 */
using CadPluginsClient = Calbedex.Plugins.Core.Client.Bim.GeneratedClients.CadPluginsClient;
using CADClient = Calbedex.Plugins.Core.Client.Bim.GeneratedClients.CADClient;
using Models = Calbedex.Plugins.Core.Client.Bim.Models;

namespace Calbedex.Plugins.Core.Client.Bim.Mappers
{
    internal static class FragmentInfoMapper
    {
        /// <summary>
        /// The identifier changes casing from FileID to FileId. Every other scalar property keeps
        /// its name on both sides.
        /// </summary>
        public static Models.FragmentInfo MapToInternal(this CADClient.FragmentInfo fragmentInfo)
        {
            if (fragmentInfo == null)
            {
                return null;
            }
            var mappedObject = new Models.FragmentInfo()
            {
                FileId = fragmentInfo.FileID,
                FileData = fragmentInfo.FileData,
                GeometrySelection = fragmentInfo.GeometrySelection,
                BoundingVolume = fragmentInfo.BoundingVolume,
                RoomCount = fragmentInfo.RoomCount,
                PolygonCount = fragmentInfo.PolygonCount,
                IsMainFile = fragmentInfo.IsMainFile,
                GrossPolygonCount = fragmentInfo.GrossPolygonCount,
                PayloadGuid = fragmentInfo.PayloadGuid,
                Drawing = fragmentInfo.Drawing?.MapToInternal(),
            };
            return mappedObject;
        }

        public static CADClient.FragmentInfo MapToBimEntry(this Models.FragmentInfo fragmentInfo)
        {
            if (fragmentInfo == null)
            {
                return null;
            }
            var mappedObject = new CADClient.FragmentInfo()
            {
                FileID = fragmentInfo.FileId,
                FileData = fragmentInfo.FileData,
                GeometrySelection = fragmentInfo.GeometrySelection,
                BoundingVolume = fragmentInfo.BoundingVolume,
                RoomCount = fragmentInfo.RoomCount,
                PolygonCount = fragmentInfo.PolygonCount,
                IsMainFile = fragmentInfo.IsMainFile,
                GrossPolygonCount = fragmentInfo.GrossPolygonCount,
                PayloadGuid = fragmentInfo.PayloadGuid,
                Drawing = fragmentInfo.Drawing?.MapToBimEntry(),
            };
            return mappedObject;
        }
    }
}
