/*
 * Pairs a building model with one fragment's external ID.
 */
namespace Calbedex.Plugins.Core.RPC
{
    public class DrawingModelData
    {
        public ViewBuildingModel BuildingModel { get; set; }
        public string FragmentExternalID { get; set; }
    }
}
