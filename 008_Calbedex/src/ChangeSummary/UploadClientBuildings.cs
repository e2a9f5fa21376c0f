using System.Collections.Generic;
using System.Linq;

namespace ChangeSummary
{
    /// <summary>Building look-ups of the change-summary wizard over the CAD service's calls.</summary>
    internal static class UploadClientBuildings
    {
        /// <summary>The buildings of the site that hold a model with the given external id (the Tekla model's id).</summary>
        public static List<UploadClient.ViewBuilding> FindBuildings(this UploadClient service, int siteId, string modelExternalId)
        {
            return service.GetBuildings(siteId)
                .Where(building => service.GetBuildingModels(building.BuildingID).Any(model => model.ExternalID == modelExternalId))
                .ToList();
        }
    }
}
