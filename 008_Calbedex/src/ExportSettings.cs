namespace Calbedex.Plugins.Core.RPC
{
    /// <summary>
    /// ExportSettings container is used to help tranfer the necessary information between the gui/popup windows
    /// in the export process.
    /// </summary>
    public class ExportSettings
    {
        public int SelectedSiteID { get; set; }// If domain is closed/defined then it's set to the current site Id
        public int SelectedBuildingID { get; set; }
        public string SelectedBuildingName { get; set; }
        public int SelectedModelID { get; set; }
        public string SelectedModelName { get; set; }
        public string ModelConflictMessage { get; set; }
    }
}
