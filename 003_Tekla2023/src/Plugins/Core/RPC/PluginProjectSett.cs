namespace Calbedex.Plugins.Core.RPC
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    public class PluginProjectSetting
    {
        /// <summary>
        /// Gets or Sets ProjectName
        /// </summary>
        public string ProjectName { get; set; }

        /// <summary>
        /// Gets or Sets ProjectID
        /// </summary>
        public long? ProjectID { get; set; }

        /// <summary>
        /// Gets or Sets SiteRightID
        /// </summary>
        public int? SiteRightID { get; set; }

        /// <summary>
        /// Gets or Sets SiteID
        /// </summary>
        public int? SiteID { get; set; }

        /// <summary>
        /// Gets or Sets CADRights
        /// </summary>
        public List<CADModulesEnum> CADRights { get; set; }

        /// <summary>
        /// Gets or Sets ApplicationType
        /// </summary>
        public List<ApplicationTypeEnum> ApplicationType { get; set; }

        /// <summary>
        /// Gets or Sets IsFavorited
        /// </summary>
        public bool IsFavorited { get; set; }

        /// <summary>
        /// Gets or Sets PhotoURL
        /// </summary>
        public string PhotoURL { get; set; }

        /// <summary>
        /// Gets or Sets IsBlocked
        /// </summary>
        public bool IsBlocked { get; set; }

        /// <summary>
        /// Gets or Sets MFARequired
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool MFARequired { get; set; }

        /// <summary>
        /// Gets or Sets FieldLevel
        /// </summary>
        [DataMember(IsRequired = false)]
        public FieldLevelEnum FieldLevel { get; set; }

        /// <summary>
        /// Gets or Sets BoxLevel
        /// </summary>
        [DataMember(IsRequired = false)]
        public BoxLevelEnum BoxLevel { get; set; }

        /// <summary>
        /// Gets or Sets HasFolderAccess
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool HasFolderAccess { get; set; }
    }
}
