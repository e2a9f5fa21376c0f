/*
 * Carries one error report: a tracking ID, optional project and site-rights IDs, the exception's
 * message, type and stack trace, a custom message and a user-facing one, the plugin name and
 * version, and a critical flag. Every member is a plain field-backed property with no checks, so
 * any mix of values, including nulls, can be stored.
 */
namespace PluginCore.RPC
{
    public class PririLorErrorLogEntry
    {
        private string trackingID;
        /// <summary>
        /// Nullable, so an entry can be built when no project or site-rights ID is known.
        /// </summary>
        private int? projectID;
        private int? siteRightsID;
        private string exceptionMessage;
        private string exceptionType;
        private string stackTrace;
        private string customMessage;
        private string userMessage;
        private string plugin;
        private string pluginVersion;
        /// <summary>
        /// Defaults to false, so an entry counts as non-critical unless the flag is set.
        /// </summary>
        private bool isCritical;

        /// <summary>
        /// The property name starts lowercase and differs from its field, so anything that reads
        /// property names by reflection sees errorTrackingID, not TrackingID.
        /// </summary>
        public string errorTrackingID
        {
            get => trackingID;
            set => trackingID = value;
        }
        public int? ProjectID
        {
            get => projectID;
            set => projectID = value;
        }
        public int? SiteRightsID
        {
            get => siteRightsID;
            set => siteRightsID = value;
        }
        public string ExceptionMessage
        {
            get => exceptionMessage;
            set => exceptionMessage = value;
        }
        public string ExceptionType
        {
            get => exceptionType;
            set => exceptionType = value;
        }
        public string StackTrace
        {
            get => stackTrace;
            set => stackTrace = value;
        }
        public string CustomMessage
        {
            get => customMessage;
            set => customMessage = value;
        }
        public string UserMessage
        {
            get => userMessage;
            set => userMessage = value;
        }
        public string Plugin
        {
            get => plugin;
            set => plugin = value;
        }
        public string PluginVersion
        {
            get => pluginVersion;
            set => pluginVersion = value;
        }
        public bool IsCritical
        {
            get => isCritical;
            set => isCritical = value;
        }
    }
}
