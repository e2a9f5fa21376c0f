/// <summary>
/// Kind of a building level (storey), the plug-in's side of BuildingApiClient.LevelUserTypeEnum
/// (see LevelTypeExtensions for the mapping in both directions).
/// </summary>
public enum Layer2
{
    Invalid,
    Unknown,
    Normal,
    InsertedStorey,
    TopStorey,
    Mezzanin,
    CrawlSpace,
    Parterre,
    Custom,
    Model,
    New,
}
