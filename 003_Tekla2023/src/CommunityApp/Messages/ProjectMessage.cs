/// <summary>
/// Request that carries a project ID and message text and is answered with a MessageResult.
/// </summary>
internal sealed class ProjectMessage : RequestBase<MessageResult>
{
    public long ProjectID { get; set; }

    public string Message { get; set; }
}
