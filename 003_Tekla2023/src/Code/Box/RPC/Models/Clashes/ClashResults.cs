/*
 * Clash result states from New at 0 to Resolved at 4.
 */
namespace PluginCore.RPC.Models.ClashModels
{
    public enum ClashResultStatus
    {
        New = 0,
        Active = 1,
        Reviewed = 2,
        Approved = 3,
        Resolved = 4
    }
}
