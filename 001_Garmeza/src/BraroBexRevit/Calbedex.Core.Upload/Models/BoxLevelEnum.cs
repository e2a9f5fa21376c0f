/*
 * Starts at None = 1, so a default zero matches no member; the others run 2 to 5.
 */
namespace Calbedex.Plugins.Core.RPC
{
	public enum BoxLevelEnum
	{
		None = 1,
		Linked,
		Light,
		Standard,
		Pro
	}
}
