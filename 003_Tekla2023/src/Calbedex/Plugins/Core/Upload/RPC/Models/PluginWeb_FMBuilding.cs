/*
 * Builds a transfer model for a facility-management building from an FMBuildingDto, taking the
 * master id, name, location, estate and address from the DTO's getters.
 */
namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
	internal class PluginWeb_FMBuilding
	{
		public int MasterId { get; set; }

		public LongId? BimBuildingBaseId { get; set; }

		public string Name { get; set; }

		public string Location { get; set; }

		public string Estate { get; set; }

		public string Address { get; set; }

		public PluginWeb_Building BimBuilding { get; set; }

		/// <summary>
		/// A missing BIM building id becomes a LongId made from 0 instead of staying null.
		/// BimBuilding is not assigned here and stays at its default.
		/// </summary>
		public static PluginWeb_FMBuilding From(FMBuildingDto fmBuilding)
		{
			return new PluginWeb_FMBuilding
			{
				MasterId = fmBuilding.GetMasterId(),
				BimBuildingBaseId = (LongId)(fmBuilding.GetBimBuildingId() ?? 0),
				Name = fmBuilding.Name,
				Location = fmBuilding.GetLocation(),
				Estate = fmBuilding.GetEstate(),
				Address = fmBuilding.GetAddress()
			};
		}
	}
}
