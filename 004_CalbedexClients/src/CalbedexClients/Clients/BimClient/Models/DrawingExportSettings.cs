/*
 * Result of GetDrawingExportSettings, grouping one building model with its sheet and view
 * fragments and its rooms.
 */
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Client.Bim.Models
{
    public class DrawingExportSettings
    {
        public ViewBuildingModelBimEntry BuildingModel { get; set; }
        public List<ViewFragment> Sheets { get; set; }
        public List<ViewFragment> Views { get; set; }
        public List<ViewRoom> Rooms { get; set; }
    }
}
