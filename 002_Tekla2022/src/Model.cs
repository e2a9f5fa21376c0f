/*
 * Uploads project data and selects model objects through an IProjectRepository fixed to one
 * project id and one model id. QueryByFiles wraps every SourceItem in an AllocationBuilder and
 * validates the whole batch first. It then saves the items one by one and reports FAILED on
 * invalid input or on the first save error. QueryByIds asks the repository about the given ids and
 * maps the ResponseCode it gets back to an OutcomeKind.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using FluentValidation;
using FluentValidation.Results;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal sealed class ModelUploader : IDataQueryService
{
    private readonly IProjectRepository _repository;
    private readonly LongId _projectId;
    private readonly long _modelId;

    public ModelUploader(IProjectRepository repository, LongId projectId, long modelId)
    {
        _repository = repository;
        _projectId = projectId;
        _modelId = modelId;
    }

    public ExportStatusReport QueryByFiles(List<SourceItem> buildingModelDataRequestFiles)
    {
        Logger.LogWarning("GenerateIFCAndSendJob() >>", null);

        // The list is built once, so the same builder objects are first validated and then saved.
        var requestFiles = buildingModelDataRequestFiles.Select(rq => new AllocationBuilder(rq)).ToList();

        // Validation covers the whole batch before any save, so a single invalid file means
        // nothing is written.
        if (!ValidateUploadRequest(requestFiles))
            return new ExportStatusReport(CommandFactory.mss, ExportStatus.FAILED);

        foreach (var requestFile in requestFiles)
        {
            // This is only a log label, and a null Allocation is treated the same as a null tfe.
            var modelGuid = requestFile.Allocation?.tfe == null ? "national-model" : "discipline-model";
            Logger.LogInfo($"Generating IFC for {modelGuid} named: {requestFile.Allocations.Count}", null);

            try
            {
                // The first exception ends the method, so later files are skipped and earlier
                // saves are not undone here.
                _repository.SaveProject(_projectId, requestFile.Allocation, requestFile.Allocations, _modelId);
            }
            catch (Exception e)
            {
                Logger.LogFatal("An error occurred while generating IFC", e);
                return new ExportStatusReport(CommandFactory.mss, ExportStatus.FAILED);
            }
        }

        Logger.LogInfo("Successfully generated the IFC files.", null);

        return new ExportStatusReport(null, ExportStatus.SUCCESS);
    }

    private static bool ValidateUploadRequest(List<AllocationBuilder> requestFiles)
    {
        AllocationBuilder requestFile = default;
        var validator = new PolymorphicItemValidator2();

        // The loop stops at the first invalid builder, and an empty list passes.
        foreach (var rqFile in requestFiles)
        {
            requestFile = rqFile;

            if (!validator.Validate(requestFile).IsValid)
            {
                Logger.LogFatal("Invalid upload request file(s) detected. Validation failed.", null);
                return false;
            }
        }

        return true;
    }

    public OutcomeKind QueryByIds(List<long> modelObjectIDsList)
    {
        Logger.LogInfo($"Highlighting {modelObjectIDsList.Count}", null);

        ResponseCode selectionStatus = default;
        try
        {
            selectionStatus = _repository.GetRevisionsFor(_projectId, modelObjectIDsList);
        }
        catch (Exception e)
        {
            // A repository failure is rethrown with the caught exception passed along, so the
            // switch never runs on the default value.
            throw new IdFilterBuilder("Could not select the given model objects.", e);
        }


        switch (selectionStatus)
        {
            case ResponseCode.ALL_OBJECTS_SELECTED:
                Logger.LogInfo("All selected objects are found and selected in the model.", null);
                return OutcomeKind.SELECTED;

            case ResponseCode.MODEL_NAME_DONT_MATCH:
                Logger.LogInfo("Model names in the plugin and model don't match.", null);
                return OutcomeKind.FAIL;

            // A partial selection still returns SELECTED, and only the log message differs from a
            // full match.
            case ResponseCode.NOT_ALL_OBJECTS_SELECTED:
                Logger.LogInfo("Could not highlight all the selected objects in the model.", null);
                return OutcomeKind.SELECTED;

            case ResponseCode.NOT_FOUND:
            // Any code not listed above is handled like NOT_FOUND.
            default:
                Logger.LogFatal("Nothing was found in the model to highlight.", null);
                return OutcomeKind.NOT_FOUND;
        }
    }
}
