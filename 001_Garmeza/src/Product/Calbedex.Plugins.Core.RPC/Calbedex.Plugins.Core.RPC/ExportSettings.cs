/*
 * Records a site, building and model selection by integer ID, with display names for the building
 * and the model, plus a message string about a model conflict. The properties only store and
 * return values, so an ID and its name can fall out of step if one is set without the other.
 */
namespace Calbedex.Plugins.Core.RPC
{
    public class ExportSettings
    {
        /// <summary>
        /// Integer IDs default to 0 when never assigned, so through this class alone a caller
        /// cannot tell an unset selection from an ID of 0.
        /// </summary>
        private int selectedSiteID;
        private int selectedBuildingID;
        private string selectedBuildingName;
        private int selectedModelID;
        private string selectedModelName;
        /// <summary>
        /// Null until a caller assigns it.
        /// </summary>
        private string modelConflictMessage;

        public int SelectedSiteID
        {
            get
            {
                return this.selectedSiteID;
            }
            set
            {
                this.selectedSiteID = value;
            }
        }

        public int SelectedBuildingID
        {
            get
            {
                return this.selectedBuildingID;
            }
            set
            {
                this.selectedBuildingID = value;
            }
        }

        public string SelectedBuildingName
        {
            get
            {
                return this.selectedBuildingName;
            }
            set
            {
                this.selectedBuildingName = value;
            }
        }

        public int SelectedModelID
        {
            get
            {
                return this.selectedModelID;
            }
            set
            {
                this.selectedModelID = value;
            }
        }

        public string SelectedModelName
        {
            get
            {
                return this.selectedModelName;
            }
            set
            {
                this.selectedModelName = value;
            }
        }
        
        public string ModelConflictMessage
        {
            get
            {
                return this.modelConflictMessage;
            }
            set
            {
                this.modelConflictMessage = value;
            }
        }
    }
}
