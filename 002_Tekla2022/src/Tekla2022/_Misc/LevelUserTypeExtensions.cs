/// <summary>
/// Conversions between the level user type enumerations.
/// </summary>
internal static class LevelUserTypeExtensions
{
    public static AuthOptions ToLevelKind(this CadModels.LevelUserTypeEnum levelUserType)
    {
        CadModels.LevelUserTypeEnum obj = levelUserType;
        switch (obj)
        {
            case CadModels.LevelUserTypeEnum.Invalid:
                return AuthOptions.Invalid;
            case CadModels.LevelUserTypeEnum.Unknown:
                return AuthOptions.Unknown;
            case CadModels.LevelUserTypeEnum.Normal:
                return AuthOptions.Normal;
            case CadModels.LevelUserTypeEnum.InsertedStorey:
                return AuthOptions.InsertedStorey;
            case CadModels.LevelUserTypeEnum.TopStorey:
                return AuthOptions.TopStorey;
            case CadModels.LevelUserTypeEnum.Mezzanin:
                return AuthOptions.Mezzanin;
            case CadModels.LevelUserTypeEnum.CrawlSpace:
                return AuthOptions.CrawlSpace;
            case CadModels.LevelUserTypeEnum.Parterre:
                return AuthOptions.Parterre;
            default:
                return AuthOptions.Unknown;
        }
    }

    public static CadModels.LevelUserTypeEnum ToLevelUserTypeEnum(this AuthOptions levelUserType)
    {
        AuthOptions obj = levelUserType;
        switch (obj)
        {
            case AuthOptions.Unknown:
                return CadModels.LevelUserTypeEnum.Unknown;
            case AuthOptions.Invalid:
                return CadModels.LevelUserTypeEnum.Invalid;
            case AuthOptions.CrawlSpace:
                return CadModels.LevelUserTypeEnum.CrawlSpace;
            case AuthOptions.Parterre:
                return CadModels.LevelUserTypeEnum.Parterre;
            case AuthOptions.Normal:
                return CadModels.LevelUserTypeEnum.Normal;
            case AuthOptions.InsertedStorey:
                return CadModels.LevelUserTypeEnum.InsertedStorey;
            case AuthOptions.TopStorey:
                return CadModels.LevelUserTypeEnum.TopStorey;
            case AuthOptions.Mezzanin:
                return CadModels.LevelUserTypeEnum.Mezzanin;
            default:
                return CadModels.LevelUserTypeEnum.Unknown;
        }
    }
}
