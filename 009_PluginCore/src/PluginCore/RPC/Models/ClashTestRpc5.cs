/*
 * Holds a project name plus nullable project, site right and site IDs.
 */
namespace PluginCore.RPC.Models.ClashModels
{
	public class ProjectSetting
	{
		public string ProjectName;

		public int? ProjectID;

		public int? SiteRightID;

		public int? SiteID;
	}
}
