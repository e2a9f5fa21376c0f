/*
 * Converts DrawingModelData between the CADClient type and the internal model, with a null
 * argument giving null. The building model is delegated to its own mapper, and the fragment id is
 * copied across with the ID/Id casing change.
 */
using Calbedex.Plugins.Core.Client.Bim.Interfaces;
using Calbedex.Plugins.Core.Client.Bim.Models;

namespace Calbedex.Plugins.Core.Client.Bim.Mappers
{
    internal static class DrawingModelDataMapper
    {
        public static DrawingModelData MapToInternal(
            this GeneratedClients.CADClient.DrawingModelData drawingModelData)
        {
            if (drawingModelData == null)
            {
                return null;
            }

            return new DrawingModelData
            {
                BuildingModel = (ViewBuildingModelBimEntry)drawingModelData.BuildingModel?.MapToInternal(),
                FragmentExternalId = drawingModelData.FragmentExternalID,
            };
        }

        public static GeneratedClients.CADClient.DrawingModelData MapToBimEntry(
            this DrawingModelData drawingModelData)
        {
            if (drawingModelData == null)
            {
                return null;
            }

            return new GeneratedClients.CADClient.DrawingModelData
            {
                BuildingModel = drawingModelData.BuildingModel?.MapToBimEntry(),
                FragmentExternalID = drawingModelData.FragmentExternalId
            };
        }
    }
}
