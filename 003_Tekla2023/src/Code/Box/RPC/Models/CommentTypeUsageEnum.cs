/*
 * Comment type usages; Undefined is 0, and the named usages run without gaps from 1 to 13.
 */
namespace PluginCore.RPC
{
    public enum CommentTypeUsageEnum
    {
        Undefined = 0,
        Normal = 1,
        Checklist = 2,
        BoxReview = 3,
        BoxApproval = 4,
        Handover = 5,
        SafetyObservation = 6,
        SafetyIssue = 7,
        SoldUnitObservation = 8,
        BoxReviewBCF = 9,
        GlobalFlowReview = 10,
        DailyLog = 11,
        SafetyGoodPractice = 12,
        BoxFile = 13,
    }
}
