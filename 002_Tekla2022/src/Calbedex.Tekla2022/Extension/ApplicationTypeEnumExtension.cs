/// <summary>
/// Maps API application types to SiteApplication values. Several names differ between the two
/// enums: CalbedexQA maps to Model, CalbedexBV to Mobile and CalbedexBP to Bridge. Any value not
/// listed in the switch, including ones added to the enum later, falls through to Unknown.
/// </summary>
static class ApplicationTypeMapping
{
    public static SiteApplication ToAmf(this BuildingApiClient.ApplicationTypeEnum dlxApp)
    {
        switch (dlxApp)
        {
            case BuildingApiClient.ApplicationTypeEnum.Unknown:
                return SiteApplication.Unknown;
            case BuildingApiClient.ApplicationTypeEnum.CalbedexQA:
                return SiteApplication.Model;
            case BuildingApiClient.ApplicationTypeEnum.CalbedexBV:
                return SiteApplication.Mobile;
            case BuildingApiClient.ApplicationTypeEnum.CalbedexFM:
                return SiteApplication.CalbedexFM;
            case BuildingApiClient.ApplicationTypeEnum.CalbedexBP:
                return SiteApplication.Bridge;
            case BuildingApiClient.ApplicationTypeEnum.CalbedexFreeBIM:
                return SiteApplication.FreeBIM;
            case BuildingApiClient.ApplicationTypeEnum.PureBIM:
                return SiteApplication.PureBIM;
        }
        return SiteApplication.Unknown;
    }
}
