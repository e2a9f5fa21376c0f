/*
 * Holds one clash result as plain public fields: text, author and date data, building ids, a
 * ClashStatusKind, and a Location list that starts empty rather than null, so callers can add
 * entries directly.
 */
using System;
using System.Collections.Generic;
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;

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

		public ClashStatusKind ClashStatus;

		public List<BoxCommentLocationModel> Location = new List<BoxCommentLocationModel>();
	}
}
