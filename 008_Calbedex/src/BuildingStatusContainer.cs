namespace Calbedex.Plugins.Core.RPC
{
    /// <summary>
    /// Custom class for the 'Select building models/layout drawings to upload' popup window.
    /// It is used to display building models or drawings colour coded by their upload status.
    /// </summary>
    public class BuildingStatus
    {
        public string Name { get; set; } // Either building model name or drawing name
        public BuildingStatusEnum Status { get; set; } // Used for the color coding
        public string StatusDetail { get; set; } // Short hover notes/comment for why the status is like it is
        public int SiteRightsID { get; set; }
    }
}
