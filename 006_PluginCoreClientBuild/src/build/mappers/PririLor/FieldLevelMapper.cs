/*
 * Converts the generated client's FieldLevelEnum into the internal FieldLevel by name, in one
 * direction only.
 */
using static Calbedex.Plugins.Core.Client.Build.GeneratedClients.PririLorServiceClient;
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;
using Calbedex.Plugins.Core.Client.Shared.Exceptions;

namespace Calbedex.Plugins.Core.Client.Build.Mappers.PririLor
{
    internal static class FieldLevelMapper
    {
        internal static FieldLevel MapToInternal(this FieldLevelEnum fieldLevel)
        {
            switch (fieldLevel)
            {
            case FieldLevelEnum.FieldLegacy:
                return FieldLevel.FieldLegacy;
            case FieldLevelEnum.None:
                return FieldLevel.None;
            case FieldLevelEnum.FieldBasic:
                return FieldLevel.FieldBasic;
            case FieldLevelEnum.FieldStandard:
                return FieldLevel.FieldStandard;
            case FieldLevelEnum.FieldPro:
                return FieldLevel.FieldPro;
            // FieldLegacy, None and the three field tiers each map to the member of the same name,
            // and any other value throws. The order of the cases does not affect the result.
            default:
                throw new UnknownEnumMappingException(fieldLevel);
            }
        }
    }
}
