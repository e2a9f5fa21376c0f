using Calbedex.Plugins.Core.Client.Build.Models.PririLor;

internal static class ReviewStageExtensions
{
    internal static PluginFeature ToReviewStage(this CadModule type)
    {
        switch (type)
        {
        case CadModule.Comments:
            return PluginFeature.Comments;
        case CadModule.Upload:
            return PluginFeature.Upload;
        case CadModule.ClashDetection:
            return PluginFeature.ClashDetection;
        case CadModule.ModelSelection:
            return PluginFeature.ModelSelection;
        case CadModule.ModelValidation:
            return PluginFeature.ModelValidation;
        default:
            return PluginFeature.Unknown;
        }
    }
}
