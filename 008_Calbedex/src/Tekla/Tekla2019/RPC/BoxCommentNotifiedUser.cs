/*
 * Holds the site user ID, name, company and email of a user linked to a box comment.
 */
namespace PluginCore.RPC
{
    public class BoxCommentNotifiedUser
    {
        public int SiteUserID { get; set; }
        public string Name { get; set; }
        public string Company { get; set; }
        public string Email { get; set; }
    }
}
