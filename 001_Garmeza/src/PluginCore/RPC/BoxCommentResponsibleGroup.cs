/*
 * Groups a list of BoxReviewFlowResponsible entries under one type, numeric ID, name and category,
 * with a ShowWarning flag. Each property passes straight through to its field. The Responsibles
 * list is stored and returned by reference, so changes made through it alter this object, and it
 * is null until assigned.
 */
using System;
using System.Collections.Generic;

namespace PluginCore.RPC
{
    public class BoxCommentResponsibleGroup
    {
        /// <summary>
        /// Until assigned this holds the BoxCommentResponsibleEnum member whose underlying value is
        /// 0.
        /// </summary>
        private BoxCommentResponsibleEnum type;
        /// <summary>
        /// Non-nullable, so a group whose ID was never set reads as 0.
        /// </summary>
        private int id;
        private string name;
        private string category;
        private List<BoxReviewFlowResponsible> responsibles;
        /// <summary>
        /// False until set; nothing in this class computes it from the other members.
        /// </summary>
        private bool showWarning;

        public BoxCommentResponsibleEnum Type
        {
            get
            {
                return this.type;
            }

            set
            {
                this.type = value;
            }
        }

        public int ID
        {
            get
            {
                return this.id;
            }

            set
            {
                this.id = value;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }

            set
            {
                this.name = value;
            }
        }

        public string Category
        {
            get
            {
                return this.category;
            }

            set
            {
                this.category = value;
            }
        }

        public List<BoxReviewFlowResponsible> Responsibles
        {
            get
            {
                return this.responsibles;
            }

            set
            {
                this.responsibles = value;
            }
        }

        public bool ShowWarning
        {
            get
            {
                return this.showWarning;
            }

            set
            {
                this.showWarning = value;
            }
        }
    }
}
