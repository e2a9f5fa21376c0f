/// <summary>
/// The status of a call from the web page that CallDispatcher answers with next to the call's result:
/// done, failed in the called method, no such method, a parameter missing, or a request it could not read.
/// </summary>
internal enum ResponseStatus
{
    Success = 0,
    Error = 1,
    MethodNotFound = 2,
    ParameterMissing = 3,
    InvalidRequest = 4
}
