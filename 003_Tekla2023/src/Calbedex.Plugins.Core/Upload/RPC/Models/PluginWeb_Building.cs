/*
 * Builds the web-facing description of a building from a BuildingView: the ids are cast to LongId,
 * the name is copied and the logo URL is turned into an icon URL.
 */
namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
    internal class PluginWeb_Building
    {
        private LongId buildingId;

        private LongId buildingBaseId;

        private string name;

        private string iconUrl;

        public LongId BuildingId
        {
            get
            {
                return this.buildingId;
            }
            set
            {
                this.buildingId = value;
            }
        }

        public LongId BuildingBaseId
        {
            get
            {
                return this.buildingBaseId;
            }
            set
            {
                this.buildingBaseId = value;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        public string IconUrl
        {
            get
            {
                return this.iconUrl;
            }
            set
            {
                this.iconUrl = value;
            }
        }

        public PluginWeb_Building()
        {
        }

        /// <summary>
        /// Reads each value from the view once, except GetLogoUrl, which is called once to test the
        /// URL and once to build the result.
        /// </summary>
        public static PluginWeb_Building From(BuildingView bimBimBuilding)
        {
            PluginWeb_Building pluginWeb_Building = new PluginWeb_Building()
            {
                BuildingBaseId = (LongId)bimBimBuilding.GetBuildingBaseId(),
                BuildingId = (LongId)bimBimBuilding.GetId(),
                Name = bimBimBuilding.Name,
                IconUrl = (!string.IsNullOrEmpty(bimBimBuilding.GetLogoUrl()) ? string.Concat(bimBimBuilding.GetLogoUrl(), "?disableRedirect=true") : string.Empty)
            };
            return pluginWeb_Building;
        }
    }
}
