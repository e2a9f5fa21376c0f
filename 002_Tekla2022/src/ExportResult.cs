/*
 * Carries the outcome of an export step as a mutable result object: a status, a message kept in
 * FileName, a final flag, an optional payload, optional string parameters and a SelectionHolder.
 * Static factories each fill a different subset and leave the other fields at their defaults.
 */
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System.Collections.Generic;

#nullable enable

public sealed class ExportResult
{
    public ExportStatus Status;

    public CommandFactory.IMessage Payload;

    public string FileName;

    public bool IsFinal;

    public Dictionary<string, string>? Parameters;

    public SelectionHolder Progress;

    /// <summary>
    /// Always sets status FILE_TOO_LARGE whatever the inputs; maxSizeMb, which may be null, goes
    /// into Progress.Index, while Payload and Parameters stay null.
    /// </summary>
    public static ExportResult ForProgress(bool ifcExported, string message, int? maxSizeMb) => new ExportResult
    {
        FileName = message,
        IsFinal = ifcExported,
        Status = ExportStatus.FILE_TOO_LARGE,
        Progress = new SelectionHolder
        {
            Index = maxSizeMb
        }
    };

    /// <summary>
    /// Leaves Parameters and Progress null; the next overload also fills Parameters.
    /// </summary>
    public static ExportResult Create(ExportStatus status, CommandFactory.IMessage asset, bool ifcExported, string message)
    {
        ExportResult result = new ExportResult();
        result.FileName = message;
        result.IsFinal = ifcExported;
        result.Status = status;
        result.Payload = asset;

        return result;
    }

    public static ExportResult Create(ExportStatus status, CommandFactory.IMessage asset, Dictionary<string, string>? exchangedProperty, bool ifcExported, string message) =>
        new ExportResult
        {
            FileName = message,
            IsFinal = ifcExported,
            Status = status,
            Payload = asset,
            Parameters = exchangedProperty
        };

    public static ExportResult Failed(CommandFactory.IMessage asset, string message)
    {
        // Replaces the caller's payload with CommandFactory.nai applied to the asset followed by
        // CommandFactory.mup.
        asset = CommandFactory.nai(new CommandFactory.IMessage[] { asset, CommandFactory.mup });
        return new ExportResult
        {
            FileName = message,
            IsFinal = false,
            Status = ExportStatus.CRITICAL_FAILURE,
            Payload = asset
        };
    }

    /// <summary>
    /// Payload and Parameters stay null and FileName is empty, so only Status and Progress carry
    /// information.
    /// </summary>
    public static ExportResult WithStatus(ExportStatus status, SelectionHolder validationError) => new ExportResult
    {
        IsFinal = false,
        FileName = string.Empty,
        Status = status,
        Progress = validationError
    };
}
