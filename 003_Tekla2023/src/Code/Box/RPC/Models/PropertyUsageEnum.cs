/*
 * Property usages; Unknown is 0, the named usages run 1 to 12, and AllCommmentTypes sits apart at
 * 100.
 */
namespace PluginCore.RPC
{
    public enum PropertyUsageEnum
    {
        Unknown = 0,
        Task = 1,
        HandoverFiles = 2,
        BoxFiles = 3,
        BuildingParts = 4,
        FmRooms = 5,
        Tender = 6,
        ProjectMetaData = 7,
        TenderRequirement = 8,
        ProjectStandardBoxFiles = 9,
        SoldUnitsPortalFiles = 10,
        BusinessPartnerMetaData = 11,
        DailyLog = 12,
        AllCommmentTypes = 100
    }

}
