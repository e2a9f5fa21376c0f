/*
 * Export workflow step that checks the Tekla model before export. It fails with a null-model
 * message when no model was supplied. If the model path has no file name, it shows an error
 * message box with a single OK button and fails with a file-name message. Otherwise it succeeds
 * with an empty error text.
 */
using static TalbeZa.Core.SharedCommands.MessageBoxCommands;
using Tekla.Structures.Model;

public sealed class ModelFileNameResolver : ExportWorkflowBase<BasePointSelector>
{
    private readonly Model model;

    public ModelFileNameResolver(Model model, UploadPluginBase plugin, ExportPipeline<BasePointSelector> pipeline) : base(plugin, pipeline)
    {
        this.model = model;
    }

    protected override bool TryPrepare(out string errorMessage)
    {
        if (model == null)
        {
            errorMessage = ErrorMessages.ExportModel_Null_Model;
            return false;
        }

        // GetFileName returns null for a null path and "" for a path ending in a separator, such
        // as "models\". Either case takes the error branch below.
        string modelFile = System.IO.Path.GetFileName(model.GetInfo().ModelPath);
        if (string.IsNullOrEmpty(modelFile))
        {
            MessageBoxHelper.ShowMessageAlternate(
                MessageCatalog.ExportErrorTitle.GetText(),
                MessageCatalog.ModelFileNameMissing.GetText(),
                TalbeZa.Core.SharedCommands.MessageBoxCommands.MessageBoxIcon.Error,
                () => { },
                new[] { new MessageBoxButtonSpec { Text = Utils.Strings.OkOnly, ButtonType2 = ButtonType2.Primary } });
            errorMessage = ErrorMessages.ExportModel_Error_ModelFileName;

            return false;
        }

        errorMessage = string.Empty;
        return true;
    }
}
