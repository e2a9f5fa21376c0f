/*
 * Pairs a building model with the external ID string of one fragment. Both start null and are
 * stored as given, and nothing checks that the ID belongs to a fragment of that model.
 */
namespace Calbedex.Plugins.Core.RPC
{
    public class DrawingModelData
    {
        private ViewBuildingModel buildingModel;
        private string fragmentExternalID;

        public ViewBuildingModel BuildingModel
        {
            get
            {
                return this.buildingModel;
            }
            set
            {
                this.buildingModel = value;
            }
        }

        public string FragmentExternalID
        {
            get
            {
                return this.fragmentExternalID;
            }
            set
            {
                this.fragmentExternalID = value;
            }
        }
    }
}
