/*
 * Converts application-type values between the internal ApplicationType enum and two generated
 * client enums: ApplicationTypeEnum from CadPluginsClient and ViewSiteApplicationTypeEnum from
 * CADClient. The MapToInternal overloads read either generated enum, MapToCommitFlow writes the
 * CadPluginsClient enum and MapToBimEntry writes the CADClient enum. Each method is a plain switch
 * with one case per named member and a default that throws UnknownEnumMappingException, so no
 * value ever falls back to another member. The CadPluginsClient pair covers seven members
 * including PureBim, while the CADClient pair covers only six and has no PureBim case.
 */
using static Calbedex.Plugins.Core.Client.Bim.GeneratedClients.CadPluginsClient;
using Calbedex.Plugins.Core.Client.Shared.Exceptions;
using Calbedex.Plugins.Core.Client.Shared.Models;


#pragma warning disable SA1009 Null-coalescing operator should be surrounded by spaces

namespace Calbedex.Plugins.Core.Client.Bim.Mappers
{
    internal static class ApplicationTypeMapper
    {
        /// <summary>
        /// Maps each of the seven CadPluginsClient members one to one, changing only the casing;
        /// for example CalbedexQA becomes CalbedexQa. Any other value reaches the default and
        /// throws, such as an integer cast to the enum that matches none of its named members.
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
                case ApplicationTypeEnum.PureBIM:
                    return ApplicationType.PureBim;
                default:
                    // Passes the unmatched value into the exception, so the caller can see which
                    // member had no mapping.
                    throw new UnknownEnumMappingException(viewSiteApplicationType);
            }
        }

        /// <summary>
        /// Works like the overload above but for the CADClient enum. There is no PureBIM case here,
        /// so only the six shared members map and every other value throws.
        /// </summary>
        public static ApplicationType MapToInternal(this GeneratedClients.CADClient.ViewSiteApplicationTypeEnum viewSiteApplicationType)
        {
            switch (viewSiteApplicationType)
            {
                case GeneratedClients.CADClient.ViewSiteApplicationTypeEnum.Unknown:
                    return ApplicationType.Unknown;
                case GeneratedClients.CADClient.ViewSiteApplicationTypeEnum.CalbedexQA:
                    return ApplicationType.CalbedexQa;
                case GeneratedClients.CADClient.ViewSiteApplicationTypeEnum.CalbedexBV:
                    return ApplicationType.CalbedexBv;
                case GeneratedClients.CADClient.ViewSiteApplicationTypeEnum.CalbedexFM:
                    return ApplicationType.CalbedexFm;
                case GeneratedClients.CADClient.ViewSiteApplicationTypeEnum.CalbedexBP:
                    return ApplicationType.CalbedexBp;
                case GeneratedClients.CADClient.ViewSiteApplicationTypeEnum.CalbedexFreeBIM:
                    return ApplicationType.CalbedexFreeBim;
                default:
                    throw new UnknownEnumMappingException(viewSiteApplicationType);
            }
        }

        /// <summary>
        /// Reverses the CADClient MapToInternal. ApplicationType.PureBim has no case here, so
        /// passing it reaches the default and throws UnknownEnumMappingException; a PureBim value
        /// cannot be sent in the CADClient shape.
        /// </summary>
        public static GeneratedClients.CADClient.ViewSiteApplicationTypeEnum MapToBimEntry(
            this ApplicationType viewSiteApplicationType)
        {
            switch (viewSiteApplicationType)
            {
                case ApplicationType.Unknown:
                    return GeneratedClients.CADClient.ViewSiteApplicationTypeEnum.Unknown;
                case ApplicationType.CalbedexQa:
                    return GeneratedClients.CADClient.ViewSiteApplicationTypeEnum.CalbedexQA;
                case ApplicationType.CalbedexBv:
                    return GeneratedClients.CADClient.ViewSiteApplicationTypeEnum.CalbedexBV;
                case ApplicationType.CalbedexFm:
                    return GeneratedClients.CADClient.ViewSiteApplicationTypeEnum.CalbedexFM;
                case ApplicationType.CalbedexBp:
                    return GeneratedClients.CADClient.ViewSiteApplicationTypeEnum.CalbedexBP;
                case ApplicationType.CalbedexFreeBim:
                    return GeneratedClients.CADClient.ViewSiteApplicationTypeEnum.CalbedexFreeBIM;
                default:
                    throw new UnknownEnumMappingException(viewSiteApplicationType);
            }
        }

        /// <summary>
        /// Reverses the CadPluginsClient MapToInternal and covers all seven internal members.
        /// Mapping an ApplicationTypeEnum to ApplicationType and back therefore returns the
        /// starting value for every named member.
        /// </summary>
        public static ApplicationTypeEnum MapToCommitFlow(
            this ApplicationType viewSiteApplicationType)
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
                case ApplicationType.PureBim:
                    return ApplicationTypeEnum.PureBIM;
                default:
                    throw new UnknownEnumMappingException(viewSiteApplicationType);
            }
        }
    }
}
