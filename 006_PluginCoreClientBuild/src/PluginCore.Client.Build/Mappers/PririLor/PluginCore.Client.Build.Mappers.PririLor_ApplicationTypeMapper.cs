using Calbedex.Plugins.Core.Client.Build.GeneratedClients.PririLorServiceClient;
using Calbedex.Plugins.Core.Client.Shared.Exceptions;
using Calbedex.Plugins.Core.Client.Shared.Models;

namespace Calbedex.Plugins.Core.Client.Build.Mappers.PririLor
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
                default:
                    throw new UnknownEnumMappingException(viewSiteApplicationType);
            }
        }

        public static ApplicationTypeEnum MapToPririLor(this ApplicationType viewSiteApplicationType)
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
                default:
                    throw new UnknownEnumMappingException(viewSiteApplicationType);
            }
        }
    }
}
