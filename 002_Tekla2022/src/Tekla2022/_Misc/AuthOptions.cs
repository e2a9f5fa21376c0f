/// <summary>
/// The kind of a level (storey), mapped from BuildingApiClient.LevelUserTypeEnum;
/// New and Internal mark levels created by the plug-in itself.
/// </summary>
public enum AuthOptions
{
    Invalid,
    Unknown,
    Normal,
    InsertedStorey,
    TopStorey,
    Mezzanin,
    CrawlSpace,
    Parterre,
    New,
    Internal
}
