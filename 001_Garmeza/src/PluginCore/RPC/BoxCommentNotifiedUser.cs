/*
 * Carries a user entry as a numeric SiteUserID plus name, company and email strings, each a direct
 * read and write of its field. SiteUserID is a non-nullable int, so an unset user reads as 0; the
 * strings stay null until assigned and are not validated.
 */
namespace PluginCore.RPC
{
    public class BoxCommentNotifiedUser
    {
        private int siteUserID;
        private string name;
        private string company;
        private string email;

        public int SiteUserID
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
    }
}
