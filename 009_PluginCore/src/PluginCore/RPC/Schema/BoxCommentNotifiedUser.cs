/*
 * Carries one notified user's site user ID, name, company and email as plain get/set properties
 * with no checks.
 */
namespace PluginCore.RPC
{
    public class BoxCommentNotifiedUser
    {
        int siteUserID;
        string name;
        string company;
        string email;


        /// <summary>
        /// Not nullable, so a user built without an ID reads 0.
        /// </summary>
        public int SiteUserID
        {
            get => siteUserID;
            set => siteUserID = value;
        }


        public string Name
        {
            get => name;
            set => name = value;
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
    }
}
