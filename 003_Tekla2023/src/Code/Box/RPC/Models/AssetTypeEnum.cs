/*
 * Asset kinds numbered 1 to 5; no member has value 0, the default.
 */
namespace PluginCore.RPC
{
    public enum AssetTypeEnum
    {
        Document = 0x00000001,
        Drawing = 0x00000002,
        Model = 0x00000003,
        Building = 0x00000004,
        Area = 0x00000005,
    }

}
