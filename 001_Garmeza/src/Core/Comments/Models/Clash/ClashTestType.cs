/*
 * Kinds of clash test; Hard, value 0, is the default.
 */
namespace Calbedex.Plugins.Core.Comments.Models.Clash {
    internal enum ClashTestType {
        Hard = 0,
        HardConservative = 1,
        Clearance = 2,
        Duplicate = 3,
        Custom = 4,
    }
}
