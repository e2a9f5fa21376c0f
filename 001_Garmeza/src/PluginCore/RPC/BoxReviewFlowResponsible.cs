/*
 * Describes one responsible party as two display strings, contact details and identity numbers,
 * with flags for being a specific person in a group and for being a project planning manager.
 * Every property reads and writes only its own field, and nothing links the flags to the IDs or
 * the texts.
 */
namespace PluginCore.RPC
{
    public class BoxReviewFlowResponsible
    {
        /// <summary>
        /// False unless assigned; no logic here checks it against SiteUserID or GroupID.
        /// </summary>
        private bool isSpecificPersonInGroup;
        /// <summary>
        /// PrimaryText and SecondaryText are free strings with no meaning or format enforced here;
        /// both are null until assigned.
        /// </summary>
        private string primaryText;
        private string secondaryText;
        /// <summary>
        /// SiteUserID is nullable while GroupID is not: a missing user is null, but an unset group
        /// reads as 0, which cannot be told apart from a real group with ID 0.
        /// </summary>
        private int? siteUserID;
        private int groupID;
        private string company;
        private string email;
        private bool isProjectPlanningManager;

        public bool IsSpecificPersonInGroup
        {
            get
            {
                return this.isSpecificPersonInGroup;
            }

            set
            {
                this.isSpecificPersonInGroup = value;
            }
        }

        public string PrimaryText
        {
            get
            {
                return this.primaryText;
            }

            set
            {
                this.primaryText = value;
            }
        }

        public string SecondaryText
        {
            get
            {
                return this.secondaryText;
            }

            set
            {
                this.secondaryText = value;
            }
        }

        public int? SiteUserID
        {
            get
            {
                return this.siteUserID;
            }

            set
            {
                this.siteUserID = value;
            }
        }

        public int GroupID
        {
            get
            {
                return this.groupID;
            }

            set
            {
                this.groupID = value;
            }
        }

        public string Company
        {
            get
            {
                return this.company;
            }

            set
            {
                this.company = value;
            }
        }

        public string Email
        {
            get
            {
                return this.email;
            }

            set
            {
                this.email = value;
            }
        }

        public bool IsProjectPlanningManager
        {
            get
            {
                return this.isProjectPlanningManager;
            }

            set
            {
                this.isProjectPlanningManager = value;
            }
        }
    }
}
