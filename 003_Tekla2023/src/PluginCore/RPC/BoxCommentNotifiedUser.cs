/*
 * Describes one user by an integer SiteUserID and three free-text fields, as a bare holder whose
 * accessors only read and write the backing fields.
 */
namespace PluginCore.RPC
{
    public class BoxCommentNotifiedUser
    {
        /// <summary>
        /// SiteUserID is a plain int, so an unassigned ID reads as 0 rather than null. The string
        /// fields default to null, and Email gets no format check.
        /// </summary>
        private int siteUserID;
        private string name;
        private string company;
        private string email;

        public int SiteUserID
        {
            get
            {
                return siteUserID;
            }

            set
            {
                siteUserID = value;
            }
        }

        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                name = value;
            }
        }

        public string Company
        {
            get
            {
                return company;
            }

            set
            {
                company = value;
            }
        }

        public string Email
        {
            get
            {
                return email;
            }

            set
            {
                email = value;
            }
        }
    }
}
