/*
 * Result of GetModelFromDrawing: a building model and a fragment external id.
 */
namespace Calbedex.Plugins.Core.Client.Bim.Models
{
    public class DrawingModelData
    {
        public ViewBuildingModelBimEntry BuildingModel { get; set; }
        public string FragmentExternalId { get; set; }
    }
}
