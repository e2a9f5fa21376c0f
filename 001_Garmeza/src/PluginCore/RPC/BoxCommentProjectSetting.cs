/*
 * Holds a project's display and identity values: a name, three nullable integer IDs, two flags and
 * a photo URL string. All properties read and write their fields directly, with nothing checked or
 * derived from the others.
 */
namespace PluginCore.RPC
{
    public class BoxCommentProjectSetting
    {
        private string projectName;
        /// <summary>
        /// All three IDs are nullable, so a missing ID is null rather than 0; callers must test
        /// HasValue before reading Value, which throws InvalidOperationException when no value is
        /// present.
        /// </summary>
        private int? projectID;
        private int? siteRightID;
        private int? siteID;
        private bool hasFreeBIM;
        private bool isFavorited;
        private string photoURL;

        public string ProjectName
        {
            get
            {
                return this.projectName;
            }

            set
            {
                this.projectName = value;
            }
        }

        public int? ProjectID
        {
            get
            {
                return this.projectID;
            }

            set
            {
                this.projectID = value;
            }
        }

        public int? SiteRightID
        {
            get
            {
                return this.siteRightID;
            }

            set
            {
                this.siteRightID = value;
            }
        }

        public int? SiteID
        {
            get
            {
                return this.siteID;
            }

            set
            {
                this.siteID = value;
            }
        }

        /// <summary>
        /// The last three properties are tagged DataMember(IsRequired = false), marking them
        /// optional to data-contract serializers; the two bools read false when never set.
        /// </summary>
        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public bool HasFreeBIM
        {
            get
            {
                return this.hasFreeBIM;
            }

            set
            {
                this.hasFreeBIM = value;
            }
        }

        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public bool IsFavorited
        {
            get
            {
                return this.isFavorited;
            }

            set
            {
                this.isFavorited = value;
            }
        }

        /// <summary>
        /// Stored as a plain string; nothing here checks that it is a well-formed URL.
        /// </summary>
        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public string PhotoURL
        {
            get
            {
                return this.photoURL;
            }

            set
            {
                this.photoURL = value;
            }
        }
    }
}
