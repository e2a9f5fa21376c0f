/*
 * Holds project-level options: a project ID, flags for the box page, hidden upload-all, required
 * box upload, the upload log text box and packages, and lists of allowed drawing and model
 * extensions. All flags default to false and both lists to null, so nothing is enabled until set.
 * ShowUploadLogTextBox and ShowPackages are marked DataMember(IsRequired = false) as optional
 * members.
 */
namespace PluginCore.RPC
{
    public class PririLorSettings
    {
        private int projectID = 0;
        private bool hasBoxPage = false;
        private bool uploadAllHidden = false;
        private bool boxUploadRequired = false;
        private bool showUploadLogTextBox = false;
        private bool showPackages = false;
        /// <summary>
        /// Null until set, so readers must handle a missing list; entries are plain strings whose
        /// format is not checked here.
        /// </summary>
        private System.Collections.Generic.List<string> allowedDrawingExtension = null;
        private System.Collections.Generic.List<string> allowedModelExtension = null;
        public int ProjectID { get => this.projectID; set => this.projectID = value; }
        /// <summary>
        /// Has the project a box page activated.
        /// </summary>
        public bool HasBoxPage { get => this.hasBoxPage; set => this.hasBoxPage = value; }
        public bool UploadAllHiddden { get => this.uploadAllHidden; set => this.uploadAllHidden = value; }
        public bool BoxUploadRequired { get => this.boxUploadRequired; set => this.boxUploadRequired = value; }
        /// <summary>
        /// Option to set Upload log into TextBox.
        /// </summary>
        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public bool ShowUploadLogTextBox { get => this.showUploadLogTextBox; set => this.showUploadLogTextBox = value; }
        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public bool ShowPackages { get => this.showPackages; set => this.showPackages = value; }
        public System.Collections.Generic.List<string> AllowedDrawingExtension { get => this.allowedDrawingExtension; set => this.allowedDrawingExtension = value; }
        public System.Collections.Generic.List<string> AllowedModelExtension { get => this.allowedModelExtension; set => this.allowedModelExtension = value; }
    }
}
