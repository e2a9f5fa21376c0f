/*
 * Turns element groups into selection criteria, sends them through the project store, and later
 * maps the store's processing state for a set of model ids to a job outcome. ExportFolders
 * converts every group with the two folder ids given to the constructor and validates all criteria
 * before sending any. It then sends them one by one and stops at the first exception or false
 * reply. ProcessIds submits the ids and wraps any exception from the store in IdListFormatter,
 * since no processing state was received.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using FluentValidation;
using Tekla.Structures.Model;

internal sealed class FolderUploader : IPayloadBuilder
{
    private readonly IProjectStore _serviceFinder;
    private readonly long _uploadFolderId;
    private readonly long _modelFolderId;

    public FolderUploader(IProjectStore serviceFinder, long uploadFolderId, long modelFolderId)
    {
        this._serviceFinder = serviceFinder;
        this._uploadFolderId = uploadFolderId;
        this._modelFolderId = modelFolderId;
    }

    /// <summary>
    /// An empty list passes validation, sends nothing and returns SUCCESS; any failure returns
    /// FAILED with the ExportFailed message, while success carries a null message.
    /// </summary>
    public ExportResult2 ExportFolders(List<ElementGroup> uploadObjects)
    {
        SelectionCriteria modelFile;
        Logger.LogInfo("Uploading model file(s).", null);

        var modelFiles = uploadObjects
            .Select(ToCriteria)
            .ToList();

        if (!ValidateCriteria(modelFiles))
        {
            return new ExportResult2(MessageCatalog.ExportFailed, ExportStatus.FAILED);
        }

        foreach (var criteria in modelFiles)
        {
            modelFile = criteria;

            // A SecondId of 0 means no base model; for example, SecondId 7 and four Ids log 1
            // selection set and 3 Guids.
            var numberOfSelectionSets = modelFile.SecondId != 0 ? 1 : 0;
            var numberOfGuids = modelFile.Ids.Count - numberOfSelectionSets;

            Logger.LogDebug($"Model has {numberOfSelectionSets} selection sets and {numberOfGuids} Guids.", null);

            bool uploadSuccess;
            try
            {
                // Criteria already sent before a failure are not undone; only the remaining ones
                // are skipped.
                uploadSuccess = this._serviceFinder.Matches(modelFile);
            }
            catch (Exception e)
            {
                Logger.LogError("Upload has failed.", e);
                return new ExportResult2(MessageCatalog.ExportFailed, ExportStatus.FAILED);
            }

            if (!uploadSuccess)
            {
                Logger.LogError("Upload has failed.", null);
                return new ExportResult2(MessageCatalog.ExportFailed, ExportStatus.FAILED);
            }
        }

        Logger.LogDebug("Upload successful.", null);
        return new ExportResult2(null, ExportStatus.SUCCESS);
    }

    private static bool ValidateCriteria(List<SelectionCriteria> modelFiles)
    {
        SelectionCriteria modelFile;
        var validator = new ItemFilterRules();

        foreach (var criteria in modelFiles)
        {
            modelFile = criteria;

            var validationResult = validator.Validate(modelFile);
            if (validationResult.IsValid) continue;
            Logger.LogError("Upload object validation failed.", null);
            return false;
        }

        return true;
    }


    /// <summary>
    /// Only SUCCESS_ALL_VERSIONS yields Success; partly failed or not yet started processing yields
    /// Incomplete, and FAILED or any other state yields Failed.
    /// </summary>
    public JobOutcome ProcessIds(List<long> modelIDs)
    {
        Logger.LogDebug($"Subscribing to live updates for {modelIDs.Count} uploaded model files.", null);

        SubmitState processState;

        try
        {
            processState = this._serviceFinder.Submit(modelIDs);
        }
        catch (Exception e)
        {
            //this is not failure of processing - the responses from server were not received, the model file could still have been processed succesfully
            throw new IdListFormatter(
                "Live updates of the model file(s) has failed. " +
                "There is no informaion on whether model file(s) processing " +
                "in backend was successful or not. It is advised to retry the upload.", e);
        }

        switch (processState)
        {
            case SubmitState.FAILED_SOME_VERSIONS:
                Logger.LogDebug("Processing has failed.", null);
                return JobOutcome.Incomplete;

            case SubmitState.SUCCESS_ALL_VERSIONS:
                Logger.LogDebug("Processing was successful.", null);
                return JobOutcome.Success;

            case SubmitState.SUCCESS_HAS_NOT_STARTED:
                Logger.LogDebug("Processing has not started.", null);
                return JobOutcome.Incomplete;

            case SubmitState.FAILED:
            default:
                Logger.LogError("Processing has failed.", null);
                return JobOutcome.Failed;
        }
    }

    /// <summary>
    /// SecondId falls back to 0 and Items to an empty list when the group has no source, and Ids is
    /// null when GetItems returns null.
    /// </summary>
    private static SelectionCriteria CreateCriteria(
        ElementGroup source,
        long calbedex2DFolder,
        long calbedex3DFolder)
    {
        var items = source.GetItems();

        var result = new SelectionCriteria
        {
            Ids = items?.Select(x => x.Snapshot.BuildingModelId).ToList(),
            FirstId = calbedex3DFolder,
            SecondId = source.GetSource()?.Snapshot.BuildingModelBaseId ?? 0L,
            Items = source.GetSource()?.Repository.Items ?? new List<FolderTag>()
        };

        ItemState state;
        // Source state exists only with a source: it ties the source's model id to the 2D folder
        // and sets the enabled, visible and locked flags to false.
        if (source.GetSource() != null)
        {
            state = new ItemState
            {
                ItemCode = source.GetSource().Snapshot.BuildingModelId,
                LinkCode = calbedex2DFolder
            };
            state.SetEnabled(false);
            state.SetVisible(false);
            state.SetLocked(false);
        }
        else
        {
            state = null;
        }

        result.Source = state;

        return result;
    }

    private SelectionCriteria ToCriteria(ElementGroup o)
    {
        ElementGroup uploadObject = o;
        long calbedex3DFolder = this._modelFolderId;
        var calbedex2DFolder = this._uploadFolderId;
        // The upload folder id is passed as the 2D folder and becomes LinkCode, while the model
        // folder id becomes FirstId.
        return CreateCriteria(uploadObject, calbedex2DFolder, calbedex3DFolder);
    }
}
