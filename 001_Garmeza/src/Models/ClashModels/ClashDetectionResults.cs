/*
 * A data holder with public fields only. Location starts as an empty list, while every other
 * reference field starts null and CreationDate starts at DateTime's default.
 */
using Calbedex.Plugins.Core.RPC;
using System;
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Comments.Models.ClashModels
{

    internal class ClashResultModel
    {
        public string Description;
        public string ClashGuid;
        public string ClashName;
        public DateTime CreationDate;
        public string CreationAuthor;
        public string LocationName;
        public int BuildingBase;
        public int BuildingID;
        public string ApprovedBy;
        public string AssingedTo;
        public ObjectStatusEnum_Comment ClashStatus;

        /// <summary>
        /// Initialized at construction, so callers can Add locations without a null check.
        /// </summary>
        public List<BoxCommentLocationModel> Location = new List<BoxCommentLocationModel>();
    }
}
