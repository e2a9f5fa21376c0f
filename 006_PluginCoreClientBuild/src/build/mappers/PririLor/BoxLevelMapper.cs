/*
 * Translates box levels one-to-one by name between the generated service client's BoxLevelEnum and
 * the internal BoxLevel, in both directions. The using static directive brings the client's nested
 * types into scope. Members are matched by name rather than by numeric value, so the two enums
 * need not share underlying numbers.
 */
using static Calbedex.Plugins.Core.Client.Build.GeneratedClients.PririLorServiceClient;
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;
using Calbedex.Plugins.Core.Client.Shared.Exceptions;

namespace Calbedex.Plugins.Core.Client.Build.Mappers.PririLor
{
    internal static class BoxLevelMapper
    {
        internal static BoxLevel MapToInternal(this BoxLevelEnum boxLevel)
        {
            switch (boxLevel)
            {
            case BoxLevelEnum.None:
                return BoxLevel.None;
            case BoxLevelEnum.Linked:
                return BoxLevel.Linked;
            case BoxLevelEnum.Light:
                return BoxLevel.Light;
            case BoxLevelEnum.Standard:
                return BoxLevel.Standard;
            case BoxLevelEnum.Pro:
                return BoxLevel.Pro;
            // Any value outside the five named members, such as one made by casting an integer, is
            // rejected with an exception rather than mapped to a default.
            default:
                throw new UnknownEnumMappingException(boxLevel);
            }
        }

        internal static BoxLevelEnum MapToPririLor(this BoxLevel boxLevel)
        {
            switch (boxLevel)
            {
            case BoxLevel.None:
                return BoxLevelEnum.None;
            case BoxLevel.Linked:
                return BoxLevelEnum.Linked;
            case BoxLevel.Light:
                return BoxLevelEnum.Light;
            case BoxLevel.Standard:
                return BoxLevelEnum.Standard;
            case BoxLevel.Pro:
                return BoxLevelEnum.Pro;
            default:
                throw new UnknownEnumMappingException(boxLevel);
            }
        }
    }
}
