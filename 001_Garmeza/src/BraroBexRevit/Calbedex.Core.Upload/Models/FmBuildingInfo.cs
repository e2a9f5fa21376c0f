namespace Calbedex.Plugins.Core.RPC
{
	/// <summary>
	/// Class containing minimal BIM upload info, for "linking" a FM building (masterId) to a Bim/WebDAV building
	/// </summary>
	public class FmBuildingInfo
	{
		public string Location;

		public string Estate;

		public string Name;

		public string Address;

		public int MasterId;

		public int? BimBuildingBaseId;
	}
}
