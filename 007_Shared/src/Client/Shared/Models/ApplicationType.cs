/*
 * Application kinds; most carry a DisplayName label that GetDisplayName returns, while Unknown and
 * PureBim fall back to their member names.
 */
using Calbedex.Plugins.Core.Client.Shared.Attributes;

namespace Calbedex.Plugins.Core.Client.Shared.Models
{
    public enum ApplicationType
    {
        Unknown = 0,
        [DisplayName("CalbedexQA")] CalbedexQa = 1,
        [DisplayName("CalbedexBV")] CalbedexBv = 2,
        [DisplayName("CalbedexFM")] CalbedexFm = 3,
        [DisplayName("CalbedexBP")] CalbedexBp = 4,
        [DisplayName("CalbedexFreeBIM")] CalbedexFreeBim = 5,
        PureBim = 666,
    }
}
