namespace Calbedex.Plugins.Core.RPC
{
    /// <summary>
    /// Subscription level for Box Feature
    /// </summary>
    public enum BoxLevelEnum
    {
        /// <summary>
        /// No Box
        /// </summary>
        None = 1,
        /// <summary>
        /// Linked (Link to Box in Smart)
        /// </summary>
        Linked = 2,
        /// <summary>
        /// Light (Uploadable files in Smart)
        /// </summary>
        Light = 3,
        /// <summary>
        /// Standard (Proper Document Management in Smart)
        /// </summary>
        Standard = 4,
        /// <summary>
        /// Pro (Package Management in Smart)
        /// </summary>
        Pro = 5,
    }

    /// <summary>
    /// Subscription level for FIELD FEATURE
    /// </summary>
    public enum FieldLevelEnum
    {
        /// <summary>
        /// MARKER VALUE FOR LEGACY (OLD FIELD WITHOUT LEVELS)
        /// </summary>
        FieldLegacy = -1,
        /// <summary>
        /// NO ACCESS TO FIELD
        /// </summary>
        None = 0,
        /// <summary>
        /// BASIC LEVEL OF FIELD: TASKLISTS OPERATIONS + COMMENTS
        /// </summary>
        FieldBasic = 1,
        /// <summary>
        /// STANDARD LEVEL OF FIELD: BASIC OPERATION + DEFECTS / QUESTION SUPPORT
        /// </summary>
        FieldStandard = 2,
        /// <summary>
        /// PRO LEVEL OF FIELD: STANDARD OPERATIONS + ESP OPERATION
        /// </summary>
        FieldPro = 3,
    }
}
