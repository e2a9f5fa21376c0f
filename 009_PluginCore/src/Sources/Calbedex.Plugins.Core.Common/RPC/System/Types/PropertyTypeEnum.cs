namespace Calbedex.Plugins.Core.RPC
{
    public enum PropertyTypeEnum
    {
        Text = 1,
        Integer = 2,
        Float = 3,
        Boolean = 4,
        Date = 5,
        Enum = 6,
        Color = 7,
        BIMRoomProperty = 8,
        Timespan = 9,
        Document = 10,
        /// <summary>
        /// Reference point Company
        /// </summary>
        Company = 11,
        Zone = 12,
        DateTime = 13,
        Note = 14,
        User = 15,
        Signature = 16,
        Conditional = 17,
        MultiSelectList = 18,
        /// <summary>
        /// Reference point Person
        /// </summary>
        Person = 19,
        MultiSelectPerson = 20,
        /// <summary>
        /// Reference point Company
        /// </summary>
        ProjectCompany = 21,
        BimElementProperty = 22,
        ESPDDocument = 23,
        RoomProperty = 24,
        Severity = 25,
        SafetyCategory = 26,
        SafetySubcategory = 27,
        Delimiter = 28,
        SoldUnitObservation = 29,
        URL = 30,
        ZoneProperty = 31,
        MultiSelectProjectCompany = 32,
        Long = 33,
        /// <summary>
        /// Snowflake id for linking notifications with E-signature Audits as v.1. id
        /// </summary>
        SnowflakeID = 34,

        /// <summary>
        /// DO NOT USE; DEPRECATED FOR: CALBEDEX-46
        /// </summary>
        Invalid = 0,
    }
}
