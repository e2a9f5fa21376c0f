/// <summary>
/// How an operation ended (see OperationResult): succeeded, failed, cancelled by the user,
/// stopped by a failed validation, or stopped by an error with a message.
/// </summary>
internal enum OperationStatus
{
    Success,
    Failure,
    Cancelled,
    Invalid,
    Error,
}
