/*
 * Negative ids for mapping sources, one for user input and four name formats, counting down from
 * -1.
 */
namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
    using Calbedex.Plugins.Core.RPC;

    internal enum CustomMappingPropertyId
    {
        UserInput = -1, 

        NameFormat0 = -2,

        NameFormat1 = -3,

        NameFormat2 = -4,

        NameFormat3 = -5,
    }
}
