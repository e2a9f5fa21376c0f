/*
 * Converts DrawingExportSettings between the CADClient generated type and the internal model, with
 * one method for each direction; there is no commit-flow counterpart. A null argument gives null.
 * BuildingModel goes through its own mapper, and the Sheets, Views and Rooms lists are converted
 * element by element. A null list is kept as null.
 */
using Calbedex.Plugins.Core.Client.Bim.Interfaces;
using Calbedex.Plugins.Core.Client.Bim.Models;

namespace Calbedex.Plugins.Core.Client.Bim.Mappers
{
    internal static class DrawingExportSettingsMapper
    {
        public static DrawingExportSettings MapToInternal(
            this GeneratedClients.CADClient.DrawingExportSettings drawingExportSettings)
        {
            if (drawingExportSettings == null)
            {
                return null;
            }

            return new DrawingExportSettings
            {
                BuildingModel = (ViewBuildingModelBimEntry)drawingExportSettings.BuildingModel?.MapToInternal(),
                Sheets = drawingExportSettings.Sheets?.ConvertAll(sheet => sheet.MapToInternal()),
                Views = drawingExportSettings.Views?.ConvertAll(sheet => sheet.MapToInternal()),
                Rooms = drawingExportSettings.Rooms?.ConvertAll(room => room.MapToInternal()),
            };
        }

        public static GeneratedClients.CADClient.DrawingExportSettings MapToBimEntry(
            this DrawingExportSettings drawingExportSettings)
        {
            if (drawingExportSettings == null)
            {
                return null;
            }

            // Outbound needs no cast, because BuildingModel's own MapToBimEntry already yields the
            // generated type.
            return new GeneratedClients.CADClient.DrawingExportSettings
            {
                BuildingModel = drawingExportSettings.BuildingModel?.MapToBimEntry(),
                Sheets = drawingExportSettings.Sheets?.ConvertAll(sheet => sheet.MapToBimEntry()),
                Views = drawingExportSettings.Views?.ConvertAll(sheet => sheet.MapToBimEntry()),
                Rooms = drawingExportSettings.Rooms?.ConvertAll(room => room.MapToBimEntry()),
            };
        }
    }
}
