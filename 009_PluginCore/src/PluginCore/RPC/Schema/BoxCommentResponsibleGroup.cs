/*
 * Describes a responsible group and the people in it. BoxCommentResponsibleGroup holds the group's
 * type, ID, name, category and a warning flag, together with a list of BoxReviewFlowResponsible
 * entries. Each entry carries primary and secondary display text, a nullable site user ID, a group
 * ID, contact details and two flags. Both classes are plain property bags whose setters store
 * values as given.
 */
using System;
using System.Collections.Generic;

namespace PluginCore.RPC
{
    public class BoxCommentResponsibleGroup
    {
        BoxCommentResponsibleEnum type;
        int id;
        string name;
        string category;
        /// <summary>
        /// Null until assigned. The setter keeps the caller's list itself, so later changes to that
        /// list show through this group.
        /// </summary>
        List<BoxReviewFlowResponsible> responsibles;
        bool showWarning;
        

        public BoxCommentResponsibleEnum Type
        {
            get => type;
            set => type = value;
        }


        public int ID 
        { 
            get => id; 
            set => id = value; 
        }


        public string Name 
        { 
            get => name; 
            set => name = value; 
        }


        public string Category 
        { 
            get => category; 
            set => category = value; 
        }


        public List<BoxReviewFlowResponsible> Responsibles 
        { 
            get => responsibles; 
            set => responsibles = value; 
        }


        public bool ShowWarning 
        { 
            get => showWarning; 
            set => showWarning = value; 
        }
    }


    /// <summary>
    /// Nothing here links an entry's GroupID to the ID of the group that lists it, because each is
    /// set on its own.
    /// </summary>
    public class BoxReviewFlowResponsible
    {
        bool isSpecificPersonInGroup;
        string primaryText;
        string secondaryText;
        /// <summary>
        /// siteUserID is nullable while groupID is not, so an entry may have no user, but its group
        /// ID reads 0 when never set.
        /// </summary>
        int? siteUserID;
        int groupID;
        string company;
        string email;
        /// <summary>
        /// Both flags default to false when never assigned.
        /// </summary>
        bool isProjectPlanningManager;


        public bool IsSpecificPersonInGroup
        {
            get => isSpecificPersonInGroup;
            set => isSpecificPersonInGroup = value;
        }


        public string PrimaryText
        {
            get => primaryText;
            set => primaryText = value;
        }


        public string SecondaryText
        {
            get => secondaryText;
            set => secondaryText = value;
        }


        public int? SiteUserID
        {
            get => siteUserID;
            set => siteUserID = value;
        }


        public int GroupID
        {
            get => groupID;
            set => groupID = value;
        }


        public string Company
        {
            get => company;
            set => company = value;
        }


        public string Email
        {
            get => email;
            set => email = value;
        }


        public bool IsProjectPlanningManager
        {
            get => isProjectPlanningManager;
            set => isProjectPlanningManager = value;
        }
    }
}
