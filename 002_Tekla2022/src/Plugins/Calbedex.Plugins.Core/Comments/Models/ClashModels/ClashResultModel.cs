/*
 * Plain data record for one clash result: identifier, name, creator and creation time, location
 * and building numbers, approver, assignee, status and a list of box locations.
 */
using System;
using System.Collections.Generic;
using Calbedex.Plugins.Core.RPC;


namespace Calbedex.Plugins.Core.Comments.Models.ClashModels
{
    internal class ClashResultModel
    {
        public string Description = null;
        public string ClashGuid;
        public string ClashName;
        public DateTime CreationDate;
        public string CreationAuthor;
        public string LocationName;
        public int BuildingBase;
        public int BuildingID = 0;
        public string ApprovedBy = null;
        public string AssingedTo = null;

        public Calbedex.Plugins.Core.Comments.Models.Clash.ClashResultStatus ClashStatus;
        /// <summary>
        /// Starts as an empty list, so locations can be added without creating one first.
        /// </summary>
        public List<BoxCommentLocationModel> Location = new List<BoxCommentLocationModel>();
    }
}
