/*
 * Holds one project's settings as a flat set of get/set properties over private fields, with no
 * constructor, validation or logic between them. Reference-typed values such as the rights lists
 * and strings are stored exactly as assigned. A caller that keeps a list it passed in and then
 * changes it also changes what this object exposes. The last four properties carry
 * DataMember(IsRequired = false), so a data-contract serializer honoring that attribute accepts
 * payloads that omit them.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
    public class PluginProjectSetting
    {
        private string projectName;
        /// <summary>
        /// Nullable so that an unset project id stays null rather than taking a default EntityId
        /// value; the two site ids below follow the same pattern.
        /// </summary>
        private EntityId? projectId;
        private int? siteRightId;
        private int? siteId;
        /// <summary>
        /// Both enum lists start null and stay null until assigned, so readers must check for null
        /// before iterating.
        /// </summary>
        private List<CADModulesEnum> cadRights;
        private List<ApplicationTypeEnum> applicationType;
        private bool isFavorited;
        private string photoUrl;
        private bool isBlocked;
        private bool mfaRequired;
        /// <summary>
        /// Until set, these two hold the default value of their enum types, which is also what an
        /// omitted optional member leaves in place.
        /// </summary>
        private FieldLevelEnum fieldLevel;
        private BoxLevelEnum boxLevel;
        private bool hasFolderAccess;

        /// <summary>
        /// The ProjectName
        /// </summary>
        public string ProjectName
        {
            get { return this.projectName; }
            set { this.projectName = value; }
        }

        /// <summary>
        /// The ProjectID
        /// </summary>
        public EntityId? ProjectID
        {
            get { return this.projectId; }
            set { this.projectId = value; }
        }

        /// <summary>
        /// The SiteRightID
        /// </summary>
        public int? SiteRightID
        {
            get { return this.siteRightId; }
            set { this.siteRightId = value; }
        }

        /// <summary>
        /// The SiteID
        /// </summary>
        public int? SiteID
        {
            get { return this.siteId; }
            set { this.siteId = value; }
        }

        /// <summary>
        /// The CADRights
        /// </summary>
        public List<CADModulesEnum> CADRights
        {
            // Returns the stored list itself, not a copy, so adding to the result alters this
            // setting.
            get { return this.cadRights; }
            set { this.cadRights = value; }
        }

        /// <summary>
        /// The ApplicationType
        /// </summary>
        public List<ApplicationTypeEnum> ApplicationType
        {
            get { return this.applicationType; }
            set { this.applicationType = value; }
        }

        /// <summary>
        /// The IsFavorited
        /// </summary>
        public bool IsFavorited
        {
            get { return this.isFavorited; }
            set { this.isFavorited = value; }
        }

        /// <summary>
        /// The PhotoURL
        /// </summary>
        public string PhotoURL
        {
            get { return this.photoUrl; }
            set { this.photoUrl = value; }
        }

        /// <summary>
        /// The IsBlocked
        /// </summary>
        public bool IsBlocked
        {
            get { return this.isBlocked; }
            set { this.isBlocked = value; }
        }

        /// <summary>
        /// The MFARequired
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool MFARequired
        {
            // A payload without this member leaves it false, since nothing here assigns another
            // starting value.
            get { return this.mfaRequired; }
            set { this.mfaRequired = value; }
        }

        /// <summary>
        /// The FieldLevel
        /// </summary>
        [DataMember(IsRequired = false)]
        public FieldLevelEnum FieldLevel
        {
            get { return this.fieldLevel; }
            set { this.fieldLevel = value; }
        }

        /// <summary>
        /// The BoxLevel
        /// </summary>
        [DataMember(IsRequired = false)]
        public BoxLevelEnum BoxLevel
        {
            get { return this.boxLevel; }
            set { this.boxLevel = value; }
        }

        /// <summary>
        /// The HasFolderAccess
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool HasFolderAccess
        {
            get { return this.hasFolderAccess; }
            set { this.hasFolderAccess = value; }
        }
    }
}
