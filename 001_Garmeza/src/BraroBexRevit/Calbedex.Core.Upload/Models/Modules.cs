/*
 * Numbers asset types from Document = 1 to Area = 5, so zero matches no member.
 */
namespace Calbedex.Plugins.Core.RPC
{
	public enum AssetTypeEnum
	{
		Document = 1,
		Drawing,
		Model,
		Building,
		Area
	}
}
