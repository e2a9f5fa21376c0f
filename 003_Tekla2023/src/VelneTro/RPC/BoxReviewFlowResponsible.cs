/*
 * Carries one responsible party for a review flow: two display texts, a group ID, an optional site
 * user ID, company, email and two flags.
 */
using PluginCore.RPC;

namespace PluginCore.RPC
{
    public class BoxReviewFlowResponsible
    {
        public bool IsSpecificPersonInGroup { get; set; }
        public string PrimaryText { get; set; }
        public string SecondaryText { get; set; }
        public int? SiteUserID { get; set; }
        public int GroupID { get; set; }
        public string Company { get; set; }
        public string Email { get; set; }

        public bool IsProjectPlanningManager { get; set; }
    }
}
