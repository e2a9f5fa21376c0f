/*
 * Level kinds; Invalid is 0, so an unset field reads as invalid.
 */
namespace PluginCore.RPC
{
    public enum LevelUserTypeEnum
    {
        Invalid = 0,
        Unknown = 1,
        Normal = 2,
        InsertedStorey = 3,
        TopStorey = 4,
        Mezzanin = 5,
        CrawlSpace = 6,
        Parterre = 7
    }

}
