/*
 * Numbers start at 1, so default(AssetTypeEnum), which is 0, has no named member.
 */
namespace Calbedex.Plugins.Core.RPC;

public enum AssetTypeEnum
{
    Document = 1,
    Drawing = 2,
    Model = 3,
    Building = 4,
    Area = 5,
}
