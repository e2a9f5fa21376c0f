/*
 * Implicit members count on from the last explicit value, so BuildingArchive is 1 and
 * UserAdministration is 7. Location is 18, BIMDocumentationPro is 51 and System is 99, and no
 * member takes 5.
 */
namespace Calbedex.Plugins.Core.RPC
{
	public enum CalbedexFmModuleEnum
	{
		Unknown = 0,
		BuildingArchive,
		SpaceManagement,
		LeaseManagement,
		Documentation,
		BuildingInspection = 6,
		UserAdministration,
		BuildingParts,
		PreventiveMaintenance,
		Energy,
		EvacuationPlan,
		HelpDesk,
		Economy,
		CompanyAdministration,
		Projects,
		Dashboard,
		InventoryManagement,
		Location,
		BIMDocumentationStd = 50,
		BIMDocumentationPro,
		OaMStd = 52,
		OaMPro,
		HelpDeskStd = 54,
		HelpDeskPro,
		AwsAdministration = 97,
		Settings,
		System
	}
}
