namespace PluginCore.RPC.Models.ClashModels
{
    /// <summary>
    /// Used when handling events for weird project inits
    /// </summary>
    public class ProjectSetting
    {
        public string ProjectName;
        public int? ProjectID;
        public int? SiteRightID;
        public int? SiteID;
    }
}
