namespace Calbedex.Plugins.Core.RPC
{
	/// <summary>
	/// Defines type of location images.
	/// </summary>
	public enum LocationImageTypeEnum
	{
		Location3D,
		Location2DNear,
		Location2DOverview
	}
}
