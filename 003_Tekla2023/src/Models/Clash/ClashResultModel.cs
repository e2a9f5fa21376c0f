/*
 * Holds one clash record in plain public fields; nothing validates or derives values as they are
 * set.
 */
using Calbedex.Plugins.Core.RPC;
using System;
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Comments.Models.ClashModels
{
    class ClashResultModel
    {
        public string Description;
        public string ClashGuid;
        public string ClashName;
        public DateTime CreationDate;
        public string CreationAuthor;
        public string LocationName;
        /// <summary>
        /// Starts as an empty list, so a new instance can be appended to without a null check.
        /// </summary>
        public List<BoxCommentLocationModel> Location = new List<BoxCommentLocationModel>();
        public int BuildingBase;
        public int BuildingID;
        public string ApprovedBy;
        public string AssingedTo;
        public ClashStatus ClashStatus;
    }
}
