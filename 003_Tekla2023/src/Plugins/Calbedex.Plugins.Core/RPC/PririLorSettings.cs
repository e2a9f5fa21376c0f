/*
 * Holds a set of options as read-write properties over private fields declared at the end, with no
 * validation and no defaults beyond the language ones. Five boolean flags start false, the two
 * extension lists start null and ProjectID holds a MasterID. Unlike PririLorUploadData, it refers
 * to none of the other types shown here.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace Calbedex.Plugins.Core.RPC
{
    public class PririLorSettings
    {
        public MasterID ProjectID
        {
            get
            {
                return projectID;
            }
            set
            {
                projectID = value;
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
        /// <summary>
        /// Independent of HasBoxPage, so setting it true does not change that flag.
        /// </summary>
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
        /// Optional to the serializer (IsRequired = false), as is ShowPackages, so an object that
        /// never receives the value keeps false.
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
        /// Null until assigned, as is AllowedModelExtension, and the class itself never checks a
        /// file name against either list.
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
        private MasterID projectID;
        private bool hasBoxPage;
        private bool uploadAllHidden;
        private bool boxUploadRequired;
        private bool showUploadLogTextBox;
        private bool showPackages;
        private List<string> allowedDrawingExtension;
        private List<string> allowedModelExtension;
    }
}
