static class ApplicationTypeMapping
{
    public static SiteApplication ToAmf(this CadModels.ApplicationTypeEnum dlxApp)
    {
        switch (dlxApp)
        {
            case CadModels.ApplicationTypeEnum.Unknown:
                return SiteApplication.Unknown;
            case CadModels.ApplicationTypeEnum.CalbedexQA:
                return SiteApplication.Model;
            case CadModels.ApplicationTypeEnum.CalbedexBV:
                return SiteApplication.Mobile;
            case CadModels.ApplicationTypeEnum.CalbedexFM:
                return SiteApplication.CalbedexFM;
            case CadModels.ApplicationTypeEnum.CalbedexBP:
                return SiteApplication.Bridge;
            case CadModels.ApplicationTypeEnum.CalbedexFreeBIM:
                return SiteApplication.FreeBIM;
            case CadModels.ApplicationTypeEnum.PureBIM:
                return SiteApplication.PureBIM;
        }
        return SiteApplication.Unknown;
    }
}
