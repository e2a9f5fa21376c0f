/*
 * Carries the outcome of an export step as a mutable set of public fields. Static factories each
 * fill a different subset, and reference fields a factory does not set stay null.
 */
using System.Collections.Generic;
using Calbedex.Plugins.Core.Upload.RPC.Models;

public sealed class ExportResult
{
    public ExportStatus Status;
    public MessageCatalog.IMessage File;
    public string ErrorMessage;
    public bool IsCompleted;
    public Dictionary<string, string> Properties;
    public ItemLocation Options;

    public static ExportResult Create(
        bool _IsCompleted,
        string _errorMessage,
        int? _index
    )
    {
        // Always starts in PROCESSING and records the index as the location's line number; File
        // and Properties stay null.
        return new ExportResult
        {
            ErrorMessage = _errorMessage,
            IsCompleted = _IsCompleted,
            Status = ExportStatus.PROCESSING,
            Options = new ItemLocation { LineNumber = _index },
        };
    }

    public static ExportResult CreateWithFileAndMessage(
        ExportStatus _status,
        MessageCatalog.IMessage _file,
        bool _IsCompleted,
        string _errorMessage
    )
    {
        // Options and Properties stay null here.
        return new ExportResult
        {
            ErrorMessage = _errorMessage,
            IsCompleted = _IsCompleted,
            Status = _status,
            File = _file,
        };
    }

    public static ExportResult CreateWithProperties(
        ExportStatus _status,
        MessageCatalog.IMessage _file,
        Dictionary<string, string> _properties,
        bool _IsCompleted,
        string _errorMessage
    )
    {
        return new ExportResult
        {
            ErrorMessage = _errorMessage,
            IsCompleted = _IsCompleted,
            Status = _status,
            File = _file,
            Properties = _properties,
        };
    }

    public static ExportResult CreateFailure(
        MessageCatalog.IMessage _message,
        string _errorMessage
    )
    {
        // The caller's message is combined with MessageCatalog.Unknown through FromItems before
        // being stored. The result is always incomplete, with CRITICAL_FAILURE status.
        _message = MessageCatalog.FromItems(new[]
        {
            _message,
            MessageCatalog.Unknown
        });
        return new ExportResult
        {
            ErrorMessage = _errorMessage,
            IsCompleted = false,
            Status = ExportStatus.CRITICAL_FAILURE,
            File = _message,
        };
    }

    public static ExportResult CreateWithOptions(
        ExportStatus _status,
        ItemLocation _options
    )
    {
        // Sets an empty error message rather than leaving it null, and marks the result
        // incomplete.
        return new ExportResult
        {
            IsCompleted = false,
            ErrorMessage = string.Empty,
            Status = _status,
            Options = _options,
        };
    }
}
