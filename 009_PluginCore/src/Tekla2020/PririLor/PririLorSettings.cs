/*
 * Groups per-project settings as plain read-write properties: a project ID, boolean flags for
 * page, upload and display options, and the allowed drawing and model extensions as lists of
 * strings. No logic is applied, and each value is stored exactly as it is set.
 */
using System.Collections.Generic;

namespace PluginCore.RPC
{
    public class PririLorSettings
    {
        private int _projectId;

        private bool _HasBoxPage;

        private bool _uploadAllHiddden;

        private bool _boxUploadRequired;

        private bool _showUploadLogTextBox;

        private bool _showPackages;

        private List<string> _allowedDrawingExtension;

        private List<string> _allowedModelExtension;

        public int ProjectID { get => _projectId; set => _projectId = value; }
        public bool HasBoxPage { get => _HasBoxPage; set => _HasBoxPage = value; }
        public bool UploadAllHiddden { get => _uploadAllHiddden; set => _uploadAllHiddden = value; }
        public bool BoxUploadRequired { get => _boxUploadRequired; set => _boxUploadRequired = value; }
        /// <summary>
        /// IsRequired = false marks this member as one incoming data may leave out; if it is
        /// missing, the flag keeps its default of false.
        /// </summary>
        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public bool ShowUploadLogTextBox { get => _showUploadLogTextBox; set => _showUploadLogTextBox = value; }
        /// <summary>
        /// Optional in the same way, so a missing value also reads as false.
        /// </summary>
        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public bool ShowPackages { get => _showPackages; set => _showPackages = value; }
        /// <summary>
        /// Neither extension list is created here, so both are null until they are assigned.
        /// </summary>
        public List<string> AllowedDrawingExtension { get => _allowedDrawingExtension; set => _allowedDrawingExtension = value; }
        public List<string> AllowedModelExtension { get => _allowedModelExtension; set => _allowedModelExtension = value; }
    }
}
