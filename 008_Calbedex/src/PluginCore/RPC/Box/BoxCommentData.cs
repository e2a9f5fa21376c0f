/*
 * Plain data holders for comment, review-responsible, project and upload information passed
 * through the RPC namespace. None of them carries logic, so every rule lives in the code that
 * fills or reads them. They nest: a BoxViewComment can point at one BoxReviewFlowResponsible and
 * one BoxCommentResponsibleGroup, and that group lists its own BoxReviewFlowResponsible entries.
 * Lists and nullable ints start as null, so readers must check them before use.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PluginCore.RPC
{
    public class BoxCommentProjectSetting
    {
        public string ProjectName { get; set; }
        public int? ProjectID { get; set; }
        public int? SiteRightID { get; set; }
        public int? SiteID { get; set; }
        /// <summary>
        /// Properties marked DataMember with IsRequired false are declared optional for
        /// serialization; as bools these read false when never set.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool HasFreeBIM { get; set; }
        [DataMember(IsRequired = false)]
        public bool IsFavorited { get; set; }
        [DataMember(IsRequired = false)]
        public string PhotoURL { get; set; }
    }

    public class BoxCommentResponsibleGroup
    {
        public BoxCommentResponsibleEnum Type { get; set; }
        public int ID { get; set; }
        public string Name { get; set; }
        public string Category { get; set; }
        /// <summary>
        /// Starts null; nothing here creates the list or ties each entry's GroupID to this group's
        /// ID.
        /// </summary>
        public List<BoxReviewFlowResponsible> Responsibles { get; set; }
        public bool ShowWarning { get; set; }
    }

    public class BoxReviewFlowResponsible
    {
        public bool IsSpecificPersonInGroup { get; set; }
        public string PrimaryText { get; set; }
        public string SecondaryText { get; set; }
        /// <summary>
        /// Nullable, unlike GroupID, which reads zero when unset rather than null.
        /// </summary>
        public int? SiteUserID { get; set; }
        public int GroupID { get; set; }
        public string Company { get; set; }
        public string Email { get; set; }
        public bool IsProjectPlanningManager { get; set; }
    }

    public class BoxUploadMetaData
    {
        public string Filename { get; set; }
        public int? MasterID { get; set; }
        [DataMember(IsRequired = false)]
        public int? AreaFileID { get; set; }
        public int? FolderID { get; set; }
        /// <summary>
        /// Starts null like every list property here, so an upload with no properties may send no
        /// list at all.
        /// </summary>
        public List<KeyValueIntString> Properties { get; set; }
        [DataMember(IsRequired = false)]
        public int? StatusCodeID { get; set; }
        [DataMember(IsRequired = false)]
        public string DbePdfFilePath { get; set; }
        [DataMember(IsRequired = false)]
        public int? UploadLogID { get; set; }
        [DataMember(IsRequired = false)]
        public int? SelectedPackageID { get; set; }
    }

    public class BoxViewComment
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public BoxReviewFlowResponsible SelectedResponsible { get; set; }
        public BoxCommentResponsibleGroup SelectedResponsibleGroup { get; set; }
        public List<BoxCommentNotifiedUser> NotifiedUsers { get; set; }
        /// <summary>
        /// Two status fields of different types sit side by side; nothing in this class keeps them
        /// in step.
        /// </summary>
        public CommentGroupFlowStatusTypeEnum Status { get; set; }
        public WEB_CommentStatus BoxCommentStatus { get; set; }
        public DateTime? Deadline { get; set; }
        public List<PostTaskPhoto> Photos { get; set; }
        public List<Property> Properties { get; set; }
        public List<DrawingMarkup> Markups { get; set; }
        public List<WEB_TaskLinkItem> LinkedComments { get; set; }
        /// <summary>
        /// Link changes are carried as separate ID lists of additions and removals, apart from
        /// LinkedComments, so a reader applies them as a difference.
        /// </summary>
        public List<int> AddedCommentLinks { get; set; }
        public List<int> RemovedCommentLinks { get; set; }
        public List<BoxCommentLocationModel> Locations { get; set; }
        public string LocationName { get; set; }
        /// <summary>
        /// Non-nullable, so an unset revision reads as zero, while PackageID, CommentID and TypeID
        /// use null for absent.
        /// </summary>
        public int AreaFileRevisionID { get; set; }
        public int? PackageID { get; set; }
        public string BcfGuid { get; set; }
        public string BCFFilename { get; set; }
        public int? CommentID { get; set; }
        public bool FromRevit { get; set; }
        public int? TypeID { get; set; }
    }
}
