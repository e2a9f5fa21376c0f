/*
 * Maps upload results from the two generated clients onto two different internal types. The
 * CADClient UploadResult becomes UploadResultBimEntry, which carries a drawing list. The
 * CadPluginsClient PluginUploadResult becomes UploadResultCommitFlow, which carries the model
 * external id instead. Each MapToInternal overload therefore returns a different type and has one
 * outbound partner, and every method returns null for null input.
 */
using Calbedex.Plugins.Core.Client.Bim.Models;

namespace Calbedex.Plugins.Core.Client.Bim.Mappers
{
    internal static class UploadResultMapper
    {
        /// <summary>
        /// Drawings goes through List.ConvertAll with the drawing-info mapper as the converter. A
        /// null list stays null, an empty list becomes a new empty list, and a null element becomes
        /// a null entry.
        /// </summary>
        public static UploadResultBimEntry MapToInternal(this GeneratedClients.CADClient.UploadResult uploadResult)
        {
            if (uploadResult == null)
            {
                return null;
            }

            return new UploadResultBimEntry
            {
                BaseBuildingModelId = uploadResult.BuildingModelBaseID,
                BuildingModelId = uploadResult.BuildingModelID,
                Drawings = uploadResult.Drawings?.ConvertAll(UploadResultDrawingInfoMapper.MapToInternal),
            };
        }
        
        public static UploadResultCommitFlow MapToInternal(this GeneratedClients.CadPluginsClient.PluginUploadResult uploadResult)
        {
            if (uploadResult == null)
            {
                return null;
            }

            return new UploadResultCommitFlow
            {
                BaseBuildingModelId = uploadResult.BaseBuildingModelId,
                BuildingModelId = uploadResult.BuildingModelId,
                BuildingModelExternalId = uploadResult.BuildingModelExternalId,
            };
        }

        /// <summary>
        /// Reverse of the CADClient overload. It renames BaseBuildingModelId and BuildingModelId
        /// back to the ID-suffixed names and converts drawings the same way.
        /// </summary>
        public static GeneratedClients.CADClient.UploadResult MapToBimEntry(this UploadResultBimEntry uploadResultBimEntry)
        {
            if (uploadResultBimEntry == null)
            {
                return null;
            }

            return new GeneratedClients.CADClient.UploadResult
            {
                BuildingModelBaseID = uploadResultBimEntry.BaseBuildingModelId,
                BuildingModelID = uploadResultBimEntry.BuildingModelId,
                Drawings = uploadResultBimEntry.Drawings?.ConvertAll(UploadResultDrawingInfoMapper.MapToBimEntry),
            };
        }
        
        public static GeneratedClients.CadPluginsClient.PluginUploadResult MapToCommitFlow(this UploadResultCommitFlow uploadResultCommitFlow)
        {
            if (uploadResultCommitFlow == null)
            {
                return null;
            }

            return new GeneratedClients.CadPluginsClient.PluginUploadResult
            {
                BaseBuildingModelId = uploadResultCommitFlow.BaseBuildingModelId,
                BuildingModelId = uploadResultCommitFlow.BuildingModelId,
                BuildingModelExternalId = uploadResultCommitFlow.BuildingModelExternalId,
            };
        }
    }
}
