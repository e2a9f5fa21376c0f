/// <summary>
/// Maps five CommentType values to PluginModule values through a switch, for example DClash to
/// Comments and Solibri to ModelSelection. Any other value, including an undefined value cast to
/// CommentType, yields PluginModule.Unknown.
/// </summary>
internal static class ReviewStageExtensions
{
    internal static PluginModule ToReviewStage(this CommentType type)
    {
        switch (type)
        {
        case CommentType.DClash:
            return PluginModule.Comments;
        case CommentType.ModelManager:
            return PluginModule.Upload;
        case CommentType.PhotoBrowser:
            return PluginModule.ClashDetection;
        case CommentType.Solibri:
            return PluginModule.ModelSelection;
        case CommentType.RealityCheck:
            return PluginModule.ModelValidation;
        default:
            return PluginModule.Unknown;
        }
    }
}
