/*
 * Clash record with the same fields as ClashResult, except that locations are
 * BoxCommentLocationModel and there is no photo list or project setting. The field initializer
 * creates the location list, so the constructor body stays empty.
 */
using System;
using System.Collections.Generic;

namespace PluginCore.RPC.Models.ClashModels
{
    public class ClashResultModel
    {
        public string Description;
        public string ClashGuid;
        public string ClashName;
        public DateTime CreationDate;
        public string CreationAuthor;

        public List<BoxCommentLocationModel> Location = new List<BoxCommentLocationModel>();
        public string LocationName;

        public int BuildingBase;
        public int BuildingID;
        public string ApprovedBy;
        public string AssingedTo;
        public ClashResultStatus ClashStatus;

        public ClashResultModel()
        {
        }
    }
}
