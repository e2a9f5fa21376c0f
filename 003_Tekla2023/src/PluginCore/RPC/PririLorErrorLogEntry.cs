/*
 * Carries one error report as settable properties: a tracking ID, optional project and site-rights
 * IDs, the exception's message, type and stack trace, extra custom and user-facing messages, the
 * plugin name and version, and a critical flag. Every field starts at its type's default, so the
 * strings are null, the IDs null and the flag false until filled in.
 */
namespace PluginCore.RPC
{
    public class PririLorErrorLogEntry
    {
        private string errorTrackingId = default(string);
        /// <summary>
        /// Nullable so an entry can exist when no project ID is known; it stays null rather than 0
        /// unless assigned.
        /// </summary>
        private System.Nullable<int> projectID = default(System.Nullable<int>);
        private System.Nullable<int> siteRightsID = default(System.Nullable<int>);
        private string exceptionMessage = default(string);
        private string exceptionType = default(string);
        private string stackTrace = default(string);
        private string customMessage = default(string);
        private string userMessage = default(string);
        private string plugin = default(string);
        private string pluginVersion = default(string);
        private bool isCritical = default(bool);
        /// <summary>
        /// Exposes errorTrackingId under the name errorTrackingID, which callers must use as
        /// spelled.
        /// </summary>
        public string errorTrackingID { get => this.errorTrackingId; set => this.errorTrackingId = value; }
        public System.Nullable<int> ProjectID { get => this.projectID; set => this.projectID = value; }
        public System.Nullable<int> SiteRightsID { get => this.siteRightsID; set => this.siteRightsID = value; }
        public string ExceptionMessage { get => this.exceptionMessage; set => this.exceptionMessage = value; }
        public string ExceptionType { get => this.exceptionType; set => this.exceptionType = value; }
        public string StackTrace { get => this.stackTrace; set => this.stackTrace = value; }
        public string CustomMessage { get => this.customMessage; set => this.customMessage = value; }
        public string UserMessage { get => this.userMessage; set => this.userMessage = value; }
        public string Plugin { get => this.plugin; set => this.plugin = value; }
        public string PluginVersion { get => this.pluginVersion; set => this.pluginVersion = value; }
        public bool IsCritical { get => this.isCritical; set => this.isCritical = value; }
    }
}
