/// <summary>
/// Exposes the status and optional message of a export status update.
/// </summary>
public sealed class ExportStatusReport
{
    private readonly Calbedex.Plugins.Core.Upload.RPC.Models.ExportStatus _status;
    private readonly CommandFactory.IMessage _message;

    public ExportStatusReport(CommandFactory.IMessage message, Calbedex.Plugins.Core.Upload.RPC.Models.ExportStatus status)
    {
        this._message = message;
        this._status = status;
    }

    /// <summary>Returns the current status. </summary>
    public Calbedex.Plugins.Core.Upload.RPC.Models.ExportStatus GetExportStatus() => _status;

    /// <summary>
    /// Returns the optional message attached to this progress update.
    /// </summary>
    public CommandFactory.IMessage Message => _message;
}
