/*
 * Holds one clash result as plain public fields: text and identifiers, creation details, building
 * references, approval and assignment names, a status, and a list of box comment locations.
 */
using Calbedex.Plugins.Core.Client.Shared.Models;
using System;
using System.Collections.Generic;
namespace Calbedex.Plugins.Core.Comments.Models.Clash
{
    internal class ClashResultModel
    {
        public string Description;
        public string ClashGuid;
        public string ClashName;
        public DateTime CreationDate;
        public string CreationAuthor;
        public string LocationName;
        /// <summary>
        /// Starts as an empty list, so locations can be added without a null check.
        /// </summary>
        public List<BoxCommentLocationModel> Location = new List<BoxCommentLocationModel>();
        public LongId BuildingBase;
        public LongId BuildingID;
        public string ApprovedBy;
        public string AssingedTo;
        public ClashResultStatus ClashStatus;
    }
}
