/// <summary>
/// Conversions between the level user type enumerations.
/// </summary>
internal static class LevelUserTypeExtensions
{
    /// <summary>
    /// Maps each of the eight named BuildingApiClient level user types to the AuthOptions member
    /// with the same name.
    /// </summary>
    public static AuthOptions ToLevelKind(this BuildingApiClient.LevelUserTypeEnum levelUserType)
    {
        BuildingApiClient.LevelUserTypeEnum obj = levelUserType;
        switch (obj)
        {
            case BuildingApiClient.LevelUserTypeEnum.Invalid:
                return AuthOptions.Invalid;
            case BuildingApiClient.LevelUserTypeEnum.Unknown:
                return AuthOptions.Unknown;
            case BuildingApiClient.LevelUserTypeEnum.Normal:
                return AuthOptions.Normal;
            case BuildingApiClient.LevelUserTypeEnum.InsertedStorey:
                return AuthOptions.InsertedStorey;
            case BuildingApiClient.LevelUserTypeEnum.TopStorey:
                return AuthOptions.TopStorey;
            case BuildingApiClient.LevelUserTypeEnum.Mezzanin:
                return AuthOptions.Mezzanin;
            case BuildingApiClient.LevelUserTypeEnum.CrawlSpace:
                return AuthOptions.CrawlSpace;
            case BuildingApiClient.LevelUserTypeEnum.Parterre:
                return AuthOptions.Parterre;
            // Any other value, such as an integer cast to the enum with no matching member,
            // becomes Unknown rather than Invalid.
            default:
                return AuthOptions.Unknown;
        }
    }

    /// <summary>
    /// Reverses ToLevelKind for the same eight names, so a round trip keeps every listed value
    /// unchanged.
    /// </summary>
    public static BuildingApiClient.LevelUserTypeEnum ToLevelUserTypeEnum(this AuthOptions levelUserType)
    {
        AuthOptions obj = levelUserType;
        switch (obj)
        {
            case AuthOptions.Unknown:
                return BuildingApiClient.LevelUserTypeEnum.Unknown;
            case AuthOptions.Invalid:
                return BuildingApiClient.LevelUserTypeEnum.Invalid;
            case AuthOptions.CrawlSpace:
                return BuildingApiClient.LevelUserTypeEnum.CrawlSpace;
            case AuthOptions.Parterre:
                return BuildingApiClient.LevelUserTypeEnum.Parterre;
            case AuthOptions.Normal:
                return BuildingApiClient.LevelUserTypeEnum.Normal;
            case AuthOptions.InsertedStorey:
                return BuildingApiClient.LevelUserTypeEnum.InsertedStorey;
            case AuthOptions.TopStorey:
                return BuildingApiClient.LevelUserTypeEnum.TopStorey;
            case AuthOptions.Mezzanin:
                return BuildingApiClient.LevelUserTypeEnum.Mezzanin;
            // Values outside the eight names fall back to LevelUserTypeEnum.Unknown, matching the
            // fallback in the other direction.
            default:
                return BuildingApiClient.LevelUserTypeEnum.Unknown;
        }
    }
}
