/// <summary>
/// The Calbedex application that a site runs (mapped from BuildingApiClient.ApplicationTypeEnum).
/// </summary>
public enum SiteApplication
{
    Unknown,
    None,
    Model,
    Mobile,
    CalbedexFM,
    Bridge,
    FreeBIM,
    Field,
    Box,
    Build,
    PureBIM = 666
}
