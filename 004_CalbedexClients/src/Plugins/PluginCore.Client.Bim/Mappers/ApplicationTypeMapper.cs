using Calbedex.Plugins.Core.Client.Bim.GeneratedClients.CadPluginsClient;
using Calbedex.Plugins.Core.Client.Shared.Exceptions;
using Calbedex.Plugins.Core.Client.Shared.Models;


#pragma warning disable SA1009 Null-coalescing operator should be surrounded by spaces

namespace Calbedex.Plugins.Core.Client.Bim.Mappers
{
    internal static class ApplicationTypeMapper
    {
        public static ApplicationType MapToInternal(this ApplicationTypeEnum viewSiteApplicationType)
        {
            switch (viewSiteApplicationType)
            {
                case ApplicationTypeEnum.Unknown:
                    return ApplicationType.Unknown;
                case ApplicationTypeEnum.CalbedexQA:
                    return ApplicationType.CalbedexQA;
                case ApplicationTypeEnum.CalbedexBV:
                    return ApplicationType.CalbedexBV;
                case ApplicationTypeEnum.CalbedexFM:
                    return ApplicationType.CalbedexFM;
                case ApplicationTypeEnum.CalbedexBP:
                    return ApplicationType.CalbedexBP;
                case ApplicationTypeEnum.CalbedexFreeBIM:
                    return ApplicationType.CalbedexFreeBIM;
                case ApplicationTypeEnum.PureBIM:
                    return ApplicationType.PureBIM;
                default:
                    throw new UnknownEnumMappingException(viewSiteApplicationType);
            }
        }

        public static ApplicationType MapToInternal(this GeneratedClients.CADClient.ViewSiteApplicationTypeEnum viewSiteApplicationType)
        {
            switch (viewSiteApplicationType)
            {
                case GeneratedClients.CADClient.ViewSiteApplicationTypeEnum.Unknown:
                    return ApplicationType.Unknown;
                case GeneratedClients.CADClient.ViewSiteApplicationTypeEnum.CalbedexQA:
                    return ApplicationType.CalbedexQA;
                case GeneratedClients.CADClient.ViewSiteApplicationTypeEnum.CalbedexBV:
                    return ApplicationType.CalbedexBV;
                case GeneratedClients.CADClient.ViewSiteApplicationTypeEnum.CalbedexFM:
                    return ApplicationType.CalbedexFM;
                case GeneratedClients.CADClient.ViewSiteApplicationTypeEnum.CalbedexBP:
                    return ApplicationType.CalbedexBP;
                case GeneratedClients.CADClient.ViewSiteApplicationTypeEnum.CalbedexFreeBIM:
                    return ApplicationType.CalbedexFreeBIM;
                default:
                    throw new UnknownEnumMappingException(viewSiteApplicationType);
            }
        }

        public static GeneratedClients.CADClient.ViewSiteApplicationTypeEnum MapToBimEntry(
            this ApplicationType viewSiteApplicationType)
        {
            switch (viewSiteApplicationType)
            {
                case ApplicationType.Unknown:
                    return GeneratedClients.CADClient.ViewSiteApplicationTypeEnum.Unknown;
                case ApplicationType.CalbedexQA:
                    return GeneratedClients.CADClient.ViewSiteApplicationTypeEnum.CalbedexQA;
                case ApplicationType.CalbedexBV:
                    return GeneratedClients.CADClient.ViewSiteApplicationTypeEnum.CalbedexBV;
                case ApplicationType.CalbedexFM:
                    return GeneratedClients.CADClient.ViewSiteApplicationTypeEnum.CalbedexFM;
                case ApplicationType.CalbedexBP:
                    return GeneratedClients.CADClient.ViewSiteApplicationTypeEnum.CalbedexBP;
                case ApplicationType.CalbedexFreeBIM:
                    return GeneratedClients.CADClient.ViewSiteApplicationTypeEnum.CalbedexFreeBIM;
                default:
                    throw new UnknownEnumMappingException(viewSiteApplicationType);
            }
        }

        public static ApplicationTypeEnum MapToCommitFlow(
            this ApplicationType viewSiteApplicationType)
        {
            switch (viewSiteApplicationType)
            {
                case ApplicationType.Unknown:
                    return ApplicationTypeEnum.Unknown;
                case ApplicationType.CalbedexQA:
                    return ApplicationTypeEnum.CalbedexQA;
                case ApplicationType.CalbedexBV:
                    return ApplicationTypeEnum.CalbedexBV;
                case ApplicationType.CalbedexFM:
                    return ApplicationTypeEnum.CalbedexFM;
                case ApplicationType.CalbedexBP:
                    return ApplicationTypeEnum.CalbedexBP;
                case ApplicationType.CalbedexFreeBIM:
                    return ApplicationTypeEnum.CalbedexFreeBIM;
                case ApplicationType.PureBIM:
                    return ApplicationTypeEnum.PureBIM;
                default:
                    throw new UnknownEnumMappingException(viewSiteApplicationType);
            }
        }
    }
}
