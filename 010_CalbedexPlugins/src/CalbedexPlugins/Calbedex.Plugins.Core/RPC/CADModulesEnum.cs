/*
 * Values run from 1 to 5, so the default of 0 matches no member.
 */
namespace Calbedex.Plugins.Core.RPC;

public enum CADModulesEnum
{
    Comments = 1,
    Upload = 2,
    ClashDetection = 3,
    ModelSelection = 4,
    ModelValidation = 5,
}
