/*
 * Groups per-project settings, a project id, five boolean flags and two allowed-extension lists,
 * as plain settable properties with no logic. A settings object that was never filled in reads
 * false for every flag and null for both lists, so code reading the lists needs to handle null.
 * Nothing links the flags to one another, so any combination of them can be set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
    public class PririLorSettings
    {
        private EntityId projectId;

        private bool hasBoxPage;

        private bool uploadAllHidden;

        private bool boxUploadRequired;

        private bool showUploadLogTextBox;

        private bool showPackages;

        private List<string> allowedDrawingExtension;

        private List<string> allowedModelExtension;

        /// <summary>
        /// The EntityId is stored as assigned and is not checked against anything here.
        /// </summary>
        public EntityId ProjectID
        {
            get
            {
                return projectId;
            }

            set
            {
                projectId = value;
            }
        }

        public bool HasBoxPage
        {
            get
            {
                return hasBoxPage;
            }

            set
            {
                hasBoxPage = value;
            }
        }

        public bool UploadAllHiddden
        {
            get
            {
                return uploadAllHidden;
            }

            set
            {
                uploadAllHidden = value;
            }
        }

        public bool BoxUploadRequired
        {
            get
            {
                return boxUploadRequired;
            }

            set
            {
                boxUploadRequired = value;
            }
        }

        /// <summary>
        /// ShowUploadLogTextBox and ShowPackages are the only members in this class declared
        /// optional for serialization; when a payload omits them they keep false.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool ShowUploadLogTextBox
        {
            get
            {
                return showUploadLogTextBox;
            }

            set
            {
                showUploadLogTextBox = value;
            }
        }

        [DataMember(IsRequired = false)]
        public bool ShowPackages
        {
            get
            {
                return showPackages;
            }

            set
            {
                showPackages = value;
            }
        }

        /// <summary>
        /// Extension lists are stored as given: nothing here normalises case or a leading dot, so
        /// matching a file against them depends on the format the supplier of the list used.
        /// </summary>
        public List<string> AllowedDrawingExtension
        {
            get
            {
                return allowedDrawingExtension;
            }

            set
            {
                allowedDrawingExtension = value;
            }
        }

        public List<string> AllowedModelExtension
        {
            get
            {
                return allowedModelExtension;
            }

            set
            {
                allowedModelExtension = value;
            }
        }
    }
}
