/*
 * A plain data holder for one clash result, made of public fields for its description,
 * identifiers, author, creation time, assignee, approver and status. Location starts as an empty
 * list, while the string fields start null.
 */
using Calbedex.Api.Objects.Postie;

using System;
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Comments.Models.Clash
{
    class ClashResultModel
    {
        public string Description;
        public string ClashGuid;
        public string ClashName;
        public DateTime CreationDate;
        public string CreationAuthor;
        public string LocationName;
        public LongId BuildingBase;
        public LongId BuildingID;
        public string ApprovedBy;
        public string AssingedTo;
        public ClashResultStatus ClashStatus;
        public List<BoxCommentLocationModel> Location = new List<BoxCommentLocationModel>();
    }
}
