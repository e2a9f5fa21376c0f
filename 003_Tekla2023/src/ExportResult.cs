using System.Collections.Generic;

using Calbedex.Plugins.Core.Upload.RPC.Models;

/// <summary>
/// The ModelExport.
/// </summary>
public sealed class ExportResult
{
    /// <summary>
    /// The Status.
    /// </summary>
    public ExportStatus Status;

    /// <summary>
    /// The export error.
    /// </summary>
    public MessageFactory.IMessage Target;

    /// <summary>
    /// The ErrorMessage.
    /// </summary>
    public string Message;

    /// <summary>
    /// The IsSuccessful flag.
    /// </summary>
    public bool IsSuccessful;

    /// <summary>
    /// The properties.
    /// </summary>
    public Dictionary<string, string> Details;

    public OptionalSelection Options;

    /// <summary>
    /// The CreateErrorRespons.
    /// </summary>
    /// <param name="cloud">The Cloud.</param>
    /// <param name="errorMessage">The errorMessage.</param>
    /// <param name="jobId">The jobId.</param>
    public static ExportResult CreateWithLimit(bool cloud, string errorMessage, int? jobId)
    {
        var response = new ExportResult
                           {
                               Status = ExportStatus.CRITICAL_FAILURE,
                               Message = errorMessage,
                               IsSuccessful = cloud,
                               Options = new OptionalSelection { Index = jobId }
                           };
        return response;
    }

    /// <summary>
    /// The CreateErrorRespons.
    /// </summary>
    /// <param name="errorStatus">The errorStatus.</param>
    /// <param name="exportErrorType">The exportErrorType.</param>
    /// <param name="cloud">The Cloud.</param>
    /// <param name="errorMessage">The errorMessage.</param>
    public static ExportResult CreateWithFlag(ExportStatus errorStatus, MessageFactory.IMessage exportErrorType, bool cloud, string errorMessage)
    {
        var response = new ExportResult
                           {
                               Status = errorStatus,
                               Target = exportErrorType,
                               Message = errorMessage,
                               IsSuccessful = cloud
                           };
        return response;
    }

    /// <summary>
    /// The CreateErrorRespons.
    /// </summary>
    /// <param name="errorStatus">The errorStatus.</param>
    /// <param name="exportErrorType">The exportErrorType.</param>
    /// <param name="properties">The properties.</param>
    /// <param name="cloud">The Cloud.</param>
    /// <param name="errorMessage">The errorMessage.</param>
    public static ExportResult CreateWithDetails(ExportStatus errorStatus, MessageFactory.IMessage exportErrorType, Dictionary<string, string> properties, bool cloud, string errorMessage)
    {
        var response = new ExportResult
                           {
                               Status = errorStatus,
                               Target = exportErrorType,
                               Details = properties,
                               Message = errorMessage,
                               IsSuccessful = cloud
                           };
        return response;
    }

    /// <summary>
    /// The CreateErrorRespons.
    /// </summary>
    /// <param name="errorType">The errorType.</param>
    /// <param name="errorMessage">The errorMessage.</param>
    public static ExportResult CreateFailure(MessageFactory.IMessage errorType, string errorMessage)
    {
        errorType = MessageFactory.FromMessages(new MessageFactory.IMessage[] { errorType, MessageFactory.Message056 });
        var response = new ExportResult
                           {
                               Status = ExportStatus.CRITICAL_FAILURE,
                               Target = errorType,
                               Message = errorMessage,
                               IsSuccessful = false
                           };
        return response;
    }

    /// <summary>
    /// The CreateErrorRespons.
    /// </summary>
    /// <param name="errorStatus">The errorStatus.</param>
    /// <param name="errorMessage">The errorMessage.</param>
    public static ExportResult CreateWithOptions(ExportStatus errorStatus, OptionalSelection errorMessage)
    {
        var response = new ExportResult
                           {
                               Status = errorStatus,
                               Message = string.Empty,
                               IsSuccessful = false,
                               Options = errorMessage
                           };
        return response;
    }
}
