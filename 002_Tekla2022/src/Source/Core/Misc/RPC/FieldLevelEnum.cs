/*
 * Field levels. FieldLegacy is -1, so it compares below None, which is the default 0.
 */
namespace Calbedex.Plugins.Core.RPC;

public enum FieldLevelEnum
{
    FieldLegacy = -1,
    None = 0,
    FieldBasic = 1,
    FieldStandard = 2,
    FieldPro = 3,
}
