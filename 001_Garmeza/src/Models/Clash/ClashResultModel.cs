/*
 * Public fields carry one clash's description, identity, authorship, building references,
 * assignment and status, with its viewpoints stored as comment location models.
 */
using System;
using System.Collections.Generic;

using Calbedex.Plugins.Core.Comments.Models;

namespace Calbedex.Plugins.Core.Comments.Models.Clash
{
    /// <summary>
    /// Represent a clash in the clash analysis result.
    /// </summary>
    internal class ClashResultModel
    {
        public string Description;
        public string ClashGuid;
        public string ClashName;
        /// <summary>
        /// Starts as an empty list, so viewpoints can be added without a null check unless the
        /// field is reassigned.
        /// </summary>
        public List<BoxCommentLocationModel> Location = new List<BoxCommentLocationModel>();
        public DateTime CreationDate;
        public string CreationAuthor;
        public string LocationName;
        public LongId BuildingBase;
        public LongId BuildingID;
        public string ApprovedBy;
        public string AssingedTo;
        public ClashResultStatus ClashStatus;
    }
}
