/*
 * Describes one project as the plugin sees it: its name, nullable project and site identifiers,
 * lists of CAD rights and application types, favorite and blocked flags, and a photo URL.
 */
using Calbedex.Plugins.Core.RPC.Models;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
    public class PluginProjectSetting
    {
        public string ProjectName { get; set; }
        public long? ProjectID { get; set; }
        public int? SiteRightID { get; set; }
        public int? SiteID { get; set; }
        public List<CADModulesEnum> CADRights { get; set; }
        public List<ApplicationTypeEnum> ApplicationType { get; set; }
        public bool IsFavorited { get; set; }
        public string PhotoURL { get; set; }
        public bool IsBlocked { get; set; }
        /// <summary>
        /// This and the next three members are marked DataMember(IsRequired = false), so a
        /// serializer honoring that attribute accepts payloads that omit them and keeps their
        /// defaults.
        /// </summary>
        [DataMember(IsRequired = false)] public bool MFARequired { get; set; }
        [DataMember(IsRequired = false)] public FieldLevelEnum FieldLevel { get; set; }
        [DataMember(IsRequired = false)] public BoxLevelEnum BoxLevel { get; set; }
        [DataMember(IsRequired = false)] public bool HasFolderAccess { get; set; }
    }
}
