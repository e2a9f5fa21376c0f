/*
 * Translates application types both ways between the generated PririLor client's
 * ApplicationTypeEnum and the client ApplicationType. Each direction is a switch over the same six
 * members, so the two methods are inverses. Any value outside those members throws
 * UnknownEnumMappingException.
 */
using static Calbedex.Plugins.Core.Client.Build.GeneratedClients.PririLorServiceClient;
using Calbedex.Plugins.Core.Client.Shared.Exceptions;
using Calbedex.Plugins.Core.Client.Shared.Models;

namespace Calbedex.Plugins.Core.Client.Build.Mappers.PririLor
{
    internal static class ApplicationTypeMapper
    {
        /// <summary>
        /// Only the casing of the acronyms differs between the two enums. For example, CalbedexQA
        /// maps to CalbedexQa, and MapToPririLor maps it back to CalbedexQA.
        /// </summary>
        public static ApplicationType MapToInternal(this ApplicationTypeEnum viewSiteApplicationType)
        {
            switch (viewSiteApplicationType)
            {
                case ApplicationTypeEnum.Unknown:
                    return ApplicationType.Unknown;
                case ApplicationTypeEnum.CalbedexQA:
                    return ApplicationType.CalbedexQa;
                case ApplicationTypeEnum.CalbedexBV:
                    return ApplicationType.CalbedexBv;
                case ApplicationTypeEnum.CalbedexFM:
                    return ApplicationType.CalbedexFm;
                case ApplicationTypeEnum.CalbedexBP:
                    return ApplicationType.CalbedexBp;
                case ApplicationTypeEnum.CalbedexFreeBIM:
                    return ApplicationType.CalbedexFreeBim;
                // Reached only by a value with no case, for example a member added to the service
                // enum or an integer cast to it.
                default:
                    throw new UnknownEnumMappingException(viewSiteApplicationType);
            }
        }

        /// <summary>
        /// Mirrors MapToInternal case by case. A member added to either enum needs a case in both
        /// switches, or round trips will throw.
        /// </summary>
        public static ApplicationTypeEnum MapToPririLor(this ApplicationType viewSiteApplicationType)
        {
            switch (viewSiteApplicationType)
            {
                case ApplicationType.Unknown:
                    return ApplicationTypeEnum.Unknown;
                case ApplicationType.CalbedexQa:
                    return ApplicationTypeEnum.CalbedexQA;
                case ApplicationType.CalbedexBv:
                    return ApplicationTypeEnum.CalbedexBV;
                case ApplicationType.CalbedexFm:
                    return ApplicationTypeEnum.CalbedexFM;
                case ApplicationType.CalbedexBp:
                    return ApplicationTypeEnum.CalbedexBP;
                case ApplicationType.CalbedexFreeBim:
                    return ApplicationTypeEnum.CalbedexFreeBIM;
                // Throws for any ApplicationType value not listed, so adding a member without a
                // case fails here.
                default:
                    throw new UnknownEnumMappingException(viewSiteApplicationType);
            }
        }
    }
}
