using System;
using Calbedex.Plugins.Core.Upload.RPC.Models;

/// <summary>
/// Tracks cumulative upload size against a batch limit read once at construction, so reuse one
/// instance across calls to keep the running total.
/// </summary>
internal sealed class UploadQuotaTracker
{
    private readonly IPluginWebApi _rpcClient;
    private readonly long _batchId;
    private readonly int _maxSizeToUnzip;
    private readonly int _maxSizeLimit;
    /// <summary>
    /// Sum of every fileSize that got past the size cap on this instance, kept across calls.
    /// </summary>
    private int _unzipSizeGrowth;
    /// <summary>
    /// Recomputed on each call as the drop in row count since construction, not accumulated.
    /// </summary>
    private int _zipSizeGrowth;

    public UploadQuotaTracker(IPluginWebApi rpcClient, long batchId)
    {
        this._rpcClient = rpcClient;
        this._batchId = batchId;
        // A null timestamp fetches the baseline summary that both limits are fixed from.
        var metadata = this._rpcClient.GetProjectSummary(this._batchId, null);
        this._maxSizeToUnzip = metadata.GetColumns();
        this._maxSizeLimit = metadata.GetRows();
    }

    public ExportResult CheckQuota(int fileSize, long timestamp)
    {
        Logger.LogDebug(ResourceStrings.LookupString(-337340166), null);
        // Oversized files fail at once, before any remote call or change to the running totals.
        if (fileSize > 120000000)
            return ExportResult.CreateWithFileAndMessage(ExportStatus.FAILED,
                               MessageCatalog.FromItemList(new MessageCatalog.IMessage[]
                               {
                                   MessageCatalog.MaxFileSize,
                                   MessageCatalog.FromIndex(fileSize),
                                   MessageCatalog.FileSizeSuffix
                               }),
                               false, string.Empty);
        var newMaxSizeLimit = this._rpcClient.GetProjectSummary(this._batchId, timestamp).GetRows();
        this._zipSizeGrowth = this._maxSizeLimit - newMaxSizeLimit;
        this._unzipSizeGrowth += fileSize;
        // This works out to the fresh row count plus all sizes accumulated so far.
        var delta = this._maxSizeLimit + this._unzipSizeGrowth - this._zipSizeGrowth;

        if (delta > this._maxSizeToUnzip)
        {
            // Overshoot as a fraction rounded up to hundredths: delta 1005 against a limit of 1000
            // gives ceil(0.5) = 1, so 0.01.
            var remain = Math.Ceiling(delta * 100d / this._maxSizeToUnzip - 100d) / 100d;
            return ExportResult.CreateWithFileAndMessage(ExportStatus.FAILED,
                               MessageCatalog.FromItemList(new MessageCatalog.IMessage[]
                               {
                                   MessageCatalog.FromDistance(remain),
                                   MessageCatalog.FromWidth(this._maxSizeToUnzip),
                                   MessageCatalog.FromHeight(this._maxSizeLimit - this._zipSizeGrowth),
                                   MessageCatalog.FromDepth(this._unzipSizeGrowth),
                                   MessageCatalog.BatchSizeExceeded
                               }), false, string.Empty);
        }

        // Null means the check passed, so callers get a result only on failure.
        return null;
    }
}
