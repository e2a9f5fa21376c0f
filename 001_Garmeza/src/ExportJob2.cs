/*
 * Sends grouped model data and package bids for one project through a repository. ExportFolders
 * wraps each group in a snapshot and validates every snapshot before sending any. It then exports
 * them one by one with the stored project and model master id, and the first failure of either
 * step returns a FAILED result. ProcessIds asks the repository for a bid category and maps it to a
 * job outcome.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal sealed class ExportJob2 : IPayloadBuilder
{
    private readonly IProjectRepository _uploader;
    private readonly LongId _project;
    private readonly long _modelMasterId;

    public ExportJob2(IProjectRepository uploader, LongId project, long modelMasterId)
    {
        this._uploader = uploader;
        this._project = project;
        this._modelMasterId = modelMasterId;
    }

    public ExportResult2 ExportFolders(List<ElementGroup> groups)
    {
        Logger.LogInfo(ResourceStrings.LookupString(-337334952), null);
        List<ModelSnapshot> snapshots = groups.Select(group => new ModelSnapshot(group)).ToList();
        // Validation covers the whole batch first, so one invalid group means nothing is exported.
        if (!ValidateData(snapshots))
        {
            return new ExportResult2(MessageCatalog.ExportFailed, ExportStatus.FAILED);
        }

        foreach (ModelSnapshot snapshot in snapshots)
        {
            string rootKind = snapshot.Root?.Details == null ? ResourceStrings.LookupString(-337334869) : ResourceStrings.LookupString(-337334861);
            Logger.LogDebug(string.Format(ResourceStrings.LookupString(-337334877), rootKind, snapshot.Items.Count), null);
            try
            {
                // Snapshots sent before a failing one are not rolled back; the loop just returns
                // FAILED at the first exception.
                _uploader.ExportFolders(_project, snapshot.Root, snapshot.Items, _modelMasterId);
            }
            catch (Exception exception)
            {
                Logger.LogError("Exception occured while exporting bim data: ", exception);
                return new ExportResult2(MessageCatalog.ExportFailed, ExportStatus.FAILED);
            }
        }

        Logger.LogDebug("Extracted BIM data successfully...", null);
        // SUCCESS carries no message, unlike the failure results.
        return new ExportResult2(null, ExportStatus.SUCCESS);
    }

    private static bool ValidateData(List<ModelSnapshot> data)
    {
        EntityValidator3 validator = new EntityValidator3();
        foreach (ModelSnapshot snapshot in data)
        {
            if (validator.Validate(snapshot).IsValid)
            {
                continue;
            }
            Logger.LogError("Failed to validate BIM bid:", null);
            return false;
        }

        return true;
    }

    public JobOutcome ProcessIds(List<long> bimPackageMasterIds)
    {
        Category bidResult;
        Logger.LogDebug("Sending BIM bid for " + bimPackageMasterIds.Count + " packages...", null);
        try
        {
            bidResult = this._uploader.GetCategory(this._project, bimPackageMasterIds);
        }
        catch (Exception ex)
        {
            // Repository errors are not mapped to an outcome. They surface as an IdListFormatter
            // exception that carries the original as its inner exception.
            throw new IdListFormatter("Failed to bid to export", ex);
        }

        // BidSent and BidNewPackage both map to BidSent, and an upload in progress maps to
        // BidWait. Anything else, including unknown packages, is rejected.
        switch (bidResult)
        {
        case Category.BidSent:
            Logger.LogDebug("Received BidResult.BidSent", null);
            return JobOutcome.BidSent;
        case Category.BidIgnoredUploadInProgress:
            Logger.LogDebug("Received BidResult.BidIgnoredUploadInProgress", null);
            return JobOutcome.BidWait;
        case Category.BidNewPackage:
            Logger.LogDebug("Received BidResult.BidNewPackage", null);
            return JobOutcome.BidSent;
        case Category.BidUnknownPackages:
        default:
            Logger.LogError("Received response from Core A in A scenario Bim export bid: ", null);
            return JobOutcome.BidRejected;
        }
    }
}
