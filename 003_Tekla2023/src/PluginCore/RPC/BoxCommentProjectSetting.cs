/*
 * Carries one project's name, three numeric IDs, two flags and a photo link, with no validation on
 * any of them. The IDs are int?, so a missing ID stays null instead of becoming 0.
 */
using System.Runtime.Serialization;

namespace PluginCore.RPC
{
    public class BoxCommentProjectSetting
    {
        private string projectName;

        private int? projectID;

        private int? siteRightID;

        private int? siteID;

        /// <summary>
        /// HasFreeBIM and IsFavorited are plain bool, so values that are never set read as false.
        /// Because they are marked IsRequired = false, a serializer that honors DataMember will not
        /// reject input that lacks them.
        /// </summary>
        private bool hasFreeBIM;

        private bool isFavorited;

        /// <summary>
        /// This is stored as text only; nothing here checks that it is a well-formed URL.
        /// </summary>
        private string photoURL;

        public string ProjectName
        {
            get { return projectName; }
            set { projectName = value; }
        }

        public int? ProjectID
        {
            get { return projectID; }
            set { projectID = value; }
        }

        public int? SiteRightID
        {
            get { return siteRightID; }
            set { siteRightID = value; }
        }

        public int? SiteID
        {
            get { return siteID; }
            set { siteID = value; }
        }

        [DataMember(IsRequired = false)]
        public bool HasFreeBIM
        {
            get { return hasFreeBIM; }
            set { hasFreeBIM = value; }
        }

        [DataMember(IsRequired = false)]
        public bool IsFavorited
        {
            get { return isFavorited; }
            set { isFavorited = value; }
        }

        [DataMember(IsRequired = false)]
        public string PhotoURL
        {
            get { return photoURL; }
            set { photoURL = value; }
        }
    }
}
