/*
 * Carries one error report as a plain data object: each property reads and writes its own private
 * field, with no validation and no defaults beyond the language ones.
 */
namespace PluginCore.RPC
{
    public class PririLorErrorLogEntry
    {
        private string _errorTrackingID;
        public string errorTrackingID
        {
            get => _errorTrackingID;
            set => _errorTrackingID = value;
        }

        /// <summary>
        /// Nullable, so an entry can leave out the project and stays null until it is set;
        /// SiteRightsID below works the same way.
        /// </summary>
        private int? _projectID;
        public int? ProjectID
        {
            get => _projectID;
            set => _projectID = value;
        }

        private int? _siteRightsID;
        public int? SiteRightsID
        {
            get => _siteRightsID;
            set => _siteRightsID = value;
        }

        /// <summary>
        /// ExceptionMessage, ExceptionType and StackTrace are separate strings the caller fills one
        /// by one; nothing here derives them from an exception object.
        /// </summary>
        private string _exceptionMessage;
        public string ExceptionMessage
        {
            get => _exceptionMessage;
            set => _exceptionMessage = value;
        }

        private string _exceptionType;
        public string ExceptionType
        {
            get => _exceptionType;
            set => _exceptionType = value;
        }

        private string _stackTrace;
        public string StackTrace
        {
            get => _stackTrace;
            set => _stackTrace = value;
        }

        private string _customMessage;
        public string CustomMessage
        {
            get => _customMessage;
            set => _customMessage = value;
        }

        private string _userMessage;
        public string UserMessage
        {
            get => _userMessage;
            set => _userMessage = value;
        }

        private string _plugin;
        public string Plugin
        {
            get => _plugin;
            set => _plugin = value;
        }

        private string _pluginVersion;
        public string PluginVersion
        {
            get => _pluginVersion;
            set => _pluginVersion = value;
        }

        /// <summary>
        /// Defaults to false, so an entry counts as non-critical unless the caller sets it.
        /// </summary>
        private bool _isCritical;
        public bool IsCritical
        {
            get => _isCritical;
            set => _isCritical = value;
        }
    }
}
