/*
 * Holds the state of one comment as plain settable properties: its text, the responsible person or
 * group, notified users, status, deadline, photos, properties, markups, linked comments,
 * locations, and the file revision and package it belongs to. It has no logic. Changes to links
 * are carried as two lists of ids beside the list of currently linked comments.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Web;
using System.Windows;
using System.Windows.Threading;

namespace PluginCore.RPC
{
    public class BoxViewComment
    {
        public string Title { get; set; }

        public string Description { get; set; }

        public BoxReviewFlowResponsible SelectedResponsible { get; set; }

        public BoxCommentResponsibleGroup SelectedResponsibleGroup { get; set; }

        public List<BoxCommentNotifiedUser> NotifiedUsers { get; set; }

        /// <summary>
        /// The status is stored twice: here as a flow status enum, and in the next property as a
        /// separate status object.
        /// </summary>
        public CommentGroupFlowStatusTypeEnum Status { get; set; }

        public WEB_CommentStatus BoxCommentStatus { get; set; }
       
        public DateTime? Deadline { get; set; }
      
        public List<PostTaskPhoto> Photos { get; set; }
      
        public List<Property> Properties { get; set; }

        public List<DrawingMarkup> Markups { get; set; }
      
        public List<WEB_TaskLinkItem> LinkedComments { get; set; }

        public List<int> AddedCommentLinks { get; set; }

        public List<int> RemovedCommentLinks { get; set; }

        public List<BoxCommentLocationModel> Locations { get; set; }

        public string LocationName { get; set; }

        /// <summary>
        /// Not nullable, unlike the other ids, so an unset revision id reads as 0.
        /// </summary>
        public int AreaFileRevisionID { get; set; }
       
        public Nullable<int> PackageID { get; set; }

        public string BcfGuid { get; set; }

        public string BCFFilename { get; set; }

        public Nullable<int> CommentID { get; set; }

        public bool FromRevit { get; set; }
      
        public Nullable<int> TypeID { get; set; }
    }
}
