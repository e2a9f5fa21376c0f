using System;
using System.Linq;
using ExportStatus = Calbedex.Plugins.Core.Upload.RPC.Models.ExportStatus;
using FormattedMessage = MessageCatalog.FormattedMessage;

/// <summary>
/// The export before the upload (Execute): the checks of the document, then one package per model file (the version's steps
/// PrepareStep, RunStep or RunKeyedStep, CommitStep, CleanupStep, FinalizeStep) and one per drawing (ExecuteItem, CompleteItem),
/// the question about skipped drawings and the checks of the packages. Execute holds the calls to the checks that this class
/// keeps (IsModelReady, PrepareCADModel, ConfirmPendingProperties, StepValidation, SetIfcGuid) but not the part that called them.
/// </summary>
public abstract partial class ExportPipeline<T0>
{
    /// <summary>Fills the packages of <paramref name="input"/>; null when they are ready to upload, else the result that ends the export.</summary>
    private ExportResult ExportDocument(T0 input, ScoreCalculator scores)
    {
        try
        {
            ReportProgress(MessageCatalog.LoadingModelProgress, scores.ScoreFor(ItemKind.Advance));
            if (!IsModelReady(input, out FormattedMessage error))
            {
                return ExportResult.CreateWithFileAndMessage(ExportStatus.FAILED, error, false, string.Empty);
            }

            ExportResult result = PrepareCADModel(input) ?? CreateFailureResult(input);
            if (result != null)
            {
                return result;
            }

            ReportProgress(MessageCatalog.Processing, scores.ScoreFor(ItemKind.Concept));
            foreach (IfcUploadFile file in input.FileSet.Items)
            {
                DefaultRule rule = input.Records.FirstOrDefault(record => record.Guid == file.GetGuid());
                ExportPackage package = CreatePackage(input, rule);
                PrepareStep(package, input, file, rule);
                result = string.IsNullOrEmpty(file.GetIfcConfiguration())
                    ? RunStep(package, input, file, rule)
                    : RunKeyedStep(package, input, file.GetIfcConfiguration(), file, rule);
                if (result != null)
                {
                    return result;
                }

                CommitStep(package, input, file, rule);
                CleanupStep(package, input, file);
                FinalizeStep(package, input, file, rule);
                scores.IncrementPrimary();
                ReportProgress(MessageCatalog.Processing, scores.ScoreFor(ItemKind.Design));
            }

            foreach (WebFileRecord drawing in input.DisciplineSet?.Entries ?? Enumerable.Empty<WebFileRecord>())
            {
                DefaultRule rule = input.Records.FirstOrDefault(record => record.Guid == drawing.SourceModelGuid) ?? input.Records.FirstOrDefault();
                ExportPackage package = CreatePackage(input, rule);
                result = ExecuteItem(package, input, drawing, rule);
                scores.IncrementSecondary();
                if (result != null && !result.IsCompleted)
                {
                    return result;
                }

                if (result != null || requestBatch.Properties.ContainsKey(drawing.GetFileId()))
                {
                    // A drawing that failed on its own or had nothing on its sheet leaves the export without a package.
                    requestBatch.Items.Remove(package);
                    package.Dispose();
                    if (result != null)
                    {
                        RaiseStatusChanged(new ValidationEventArgs(result, drawing.GetFileId(), string.Empty));
                    }
                    continue;
                }

                CompleteItem(package, input, drawing);
                SetIfcGuid(package, input);
                ReportProgress(MessageCatalog.Processing, scores.ScoreFor(ItemKind.Design));
            }

            result = ConfirmPendingProperties();
            if (result != null)
            {
                return result;
            }

            ReportProgress(MessageCatalog.PreparingUpload, scores.ScoreFor(ItemKind.Erection));
            if (!StepValidation(input))
            {
                return ExportResult.CreateWithFileAndMessage(ExportStatus.FAILED, MessageCatalog.ExportFailed, false, string.Empty);
            }
            return null;
        }
        catch (Exception e)
        {
            Logger.LogError(string.Format(ResourceStrings.LookupString(-337332379), e.GetType()), e);
            return ExportResult.CreateWithFileAndMessage(ExportStatus.FAILED, MessageCatalog.ExportFailed, false, string.Empty);
        }
    }

    /// <summary>A package of the export in its own folder: the model's export name and base point, the project's key and levels.</summary>
    private ExportPackage CreatePackage(T0 input, DefaultRule rule)
    {
        ExportPackage package = new ExportPackage();
        requestBatch.Items.Add(package);
        package.ProjectName = rule?.GetExportName() ?? input.Title ?? string.Empty;
        package.ProjectCode = input.GetKey();
        package.BasePoint = rule?.Origin ?? Vector3D.Zero();
        package.Rotation = rule?.Rotation ?? 0d;
        package.Offset = rule?.Offset ?? Vector3D.Zero();
        package.Levels = input.Segments;
        return package;
    }
}
