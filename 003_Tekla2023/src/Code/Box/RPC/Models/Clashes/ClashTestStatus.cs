/*
 * Clash test run states from New at 0 to Complete at 3.
 */
namespace PluginCore.RPC.Models.ClashModels
{
    public enum ClashTestStatus
    {
        New = 0,
        Old = 1,
        Partial = 2,
        Complete = 3
    }
}
