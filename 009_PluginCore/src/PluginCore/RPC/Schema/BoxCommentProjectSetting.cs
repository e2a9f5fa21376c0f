/*
 * Holds one project's settings as plain pass-through properties. These are its name, its nullable
 * project, site-right and site IDs, and three members marked optional.
 */
using System.Runtime.Serialization;

namespace PluginCore.RPC
{
    public class BoxCommentProjectSetting
    {
        string projectName;
        /// <summary>
        /// The three IDs are nullable, so values that are missing stay null instead of reading as
        /// 0.
        /// </summary>
        int? projectID;
        int? siteRightID;
        int? siteID;
        bool hasFreeBIM;
        bool isFavorited;
        string photoURL;


        public string ProjectName
        {
            get => projectName;
            set => projectName = value;
        }


        public int? ProjectID
        {
            get => projectID;
            set => projectID = value;
        }


        public int? SiteRightID
        {
            get => siteRightID;
            set => siteRightID = value;
        }


        public int? SiteID
        {
            get => siteID;
            set => siteID = value;
        }


        /// <summary>
        /// HasFreeBIM, IsFavorited and PhotoURL carry DataMember(IsRequired = false), which makes
        /// them optional for serializers that honor it. When absent, the two flags read false and
        /// PhotoURL reads null.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool HasFreeBIM
        {
            get => hasFreeBIM;
            set => hasFreeBIM = value;
        }


        [DataMember(IsRequired = false)]
        public bool IsFavorited
        {
            get => isFavorited;
            set => isFavorited = value;
        }


        [DataMember(IsRequired = false)]
        public string PhotoURL
        {
            get => photoURL;
            set => photoURL = value;
        }
    }
}
