using Calbedex.Plugins.Core.Upload.RPC.Models;

public sealed class ExportResult2
{
    private readonly ExportStatus _status;
    private readonly MessageCatalog.IMessage _message;

    public ExportResult2(MessageCatalog.IMessage message, ExportStatus status)
    {
        _message = message;
        _status = status;
    }

    public ExportStatus GetStatus()
    {
        return _status;
    }

    public MessageCatalog.IMessage Message => _message;
}
