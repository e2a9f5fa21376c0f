/*
 * Run status of a clash test, from New (0) to Complete (3).
 */
namespace Calbedex.Plugins.Core.Comments.Models.Clash {
    internal enum ClashTestStatus {
        New = 0,
        Old = 1,
        Partial = 2,
        Complete = 3,
    }
}
