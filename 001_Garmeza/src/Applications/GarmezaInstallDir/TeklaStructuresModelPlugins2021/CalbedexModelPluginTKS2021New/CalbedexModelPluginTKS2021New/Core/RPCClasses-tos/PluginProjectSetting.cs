/*
 * Carries one project's settings as a mutable set of properties, each reading and writing its own
 * private field with no logic or checks. The identifier properties are nullable, so an unset value
 * can be told apart from zero. The two lists start out null rather than empty. Four members are
 * marked optional with DataMember(IsRequired = false), so a serialized payload may leave them out.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
    public class PluginProjectSetting
    {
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

        public EntityId? ProjectID
        {
            get
            {
                return projectId;
            }
            set
            {
                this.projectId = value;
            }
        }

        /// <summary>
        /// SiteRightID and SiteID are int?, so null rather than 0 means no value; reading .Value on
        /// an empty one throws InvalidOperationException, so callers check HasValue first.
        /// </summary>
        public int? SiteRightID
        {
            get
            {
                return this.siteRightId;
            }
            set
            {
                this.siteRightId = value;
            }
        }

        public int? SiteID
        {
            get
            {
                return this.siteId;
            }
            set
            {
                this.siteId = value;
            }
        }

        /// <summary>
        /// CADRights is null until it is assigned, and nothing here creates an empty list, so
        /// looping over it before the setter runs throws NullReferenceException. The setter keeps
        /// the caller's list reference, so later changes to that list show through this property.
        /// </summary>
        public List<CADModulesEnum> CADRights
        {
            get
            {
                return this.cadRights;
            }
            set
            {
                this.cadRights = value;
            }
        }

        /// <summary>
        /// ApplicationType has the same null-until-set and shared-reference behaviour as CADRights.
        /// </summary>
        public List<ApplicationTypeEnum> ApplicationType
        {
            get
            {
                return this.applicationType;
            }
            set
            {
                this.applicationType = value;
            }
        }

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

        public string PhotoURL
        {
            get
            {
                return this.photoUrl;
            }
            set
            {
                this.photoUrl = value;
            }
        }

        public bool IsBlocked
        {
            get
            {
                return this.isBlocked;
            }
            set
            {
                this.isBlocked = value;
            }
        }

        /// <summary>
        /// If MFARequired is never set, its field keeps bool's default, false.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool MFARequired
        {
            get
            {
                return this.mfaRequired;
            }
            set
            {
                this.mfaRequired = value;
            }
        }

        /// <summary>
        /// If FieldLevel and BoxLevel are never set, they hold their enum's zero value, whether or
        /// not that value is a named member.
        /// </summary>
        [DataMember(IsRequired = false)]
        public FieldLevelEnum FieldLevel
        {
            get
            {
                return this.fieldLevel;
            }
            set
            {
                this.fieldLevel = value;
            }
        }

        [DataMember(IsRequired = false)]
        public BoxLevelEnum BoxLevel
        {
            get
            {
                return this.boxLevel;
            }
            set
            {
                this.boxLevel = value;
            }
        }

        [DataMember(IsRequired = false)]
        public bool HasFolderAccess
        {
            get
            {
                return this.hasFolderAccess;
            }
            set
            {
                this.hasFolderAccess = value;
            }
        }

        private string projectName;

        private EntityId? projectId;

        private int? siteRightId;

        private int? siteId;

        private List<CADModulesEnum> cadRights;

        private List<ApplicationTypeEnum> applicationType;

        private bool isFavorited;

        private string photoUrl;

        private bool isBlocked;

        private bool mfaRequired;

        private FieldLevelEnum fieldLevel;

        private BoxLevelEnum boxLevel;

        private bool hasFolderAccess;
    }
}
