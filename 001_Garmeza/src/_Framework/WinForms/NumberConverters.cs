/// <summary>
/// Converts between the building API's level user type and Layer2, mapping each of the eight named
/// values to the member of the same name in both directions. Any other value, such as an
/// out-of-range cast, falls to the default branch and becomes Unknown. A round trip therefore keeps
/// each named value but turns any unnamed one into Unknown.
/// </summary>
internal static class LevelTypeExtensions
{
    public static Layer2 ToLevelCode(this BuildingApiClient.LevelUserTypeEnum value)
    {
        switch (value)
        {
            case BuildingApiClient.LevelUserTypeEnum.Invalid:
                return Layer2.Invalid;
            case BuildingApiClient.LevelUserTypeEnum.Unknown:
                return Layer2.Unknown;
            case BuildingApiClient.LevelUserTypeEnum.Normal:
                return Layer2.Normal;
            case BuildingApiClient.LevelUserTypeEnum.InsertedStorey:
                return Layer2.InsertedStorey;
            case BuildingApiClient.LevelUserTypeEnum.TopStorey:
                return Layer2.TopStorey;
            case BuildingApiClient.LevelUserTypeEnum.Mezzanin:
                return Layer2.Mezzanin;
            case BuildingApiClient.LevelUserTypeEnum.CrawlSpace:
                return Layer2.CrawlSpace;
            case BuildingApiClient.LevelUserTypeEnum.Parterre:
                return Layer2.Parterre;
            // Unlisted values become Unknown rather than Invalid, so Invalid results only from an
            // explicit Invalid input.
            default:
                return Layer2.Unknown;
        }
    }

    public static BuildingApiClient.LevelUserTypeEnum FromLevelCode(this Layer2 value)
    {
        switch (value)
        {
            case Layer2.Invalid:
                return BuildingApiClient.LevelUserTypeEnum.Invalid;
            case Layer2.Unknown:
                return BuildingApiClient.LevelUserTypeEnum.Unknown;
            case Layer2.Normal:
                return BuildingApiClient.LevelUserTypeEnum.Normal;
            case Layer2.InsertedStorey:
                return BuildingApiClient.LevelUserTypeEnum.InsertedStorey;
            case Layer2.TopStorey:
                return BuildingApiClient.LevelUserTypeEnum.TopStorey;
            case Layer2.Mezzanin:
                return BuildingApiClient.LevelUserTypeEnum.Mezzanin;
            case Layer2.CrawlSpace:
                return BuildingApiClient.LevelUserTypeEnum.CrawlSpace;
            case Layer2.Parterre:
                return BuildingApiClient.LevelUserTypeEnum.Parterre;
            // Mirrors ToLevelCode: any Layer2 value not listed maps to Unknown.
            default:
                return BuildingApiClient.LevelUserTypeEnum.Unknown;
        }
    }
}
