/// <summary>
/// The service's answer to a ProjectIdentityRecord request (the project's model record, IEntityMapper.MapModelRequest):
/// whether the call succeeded, and the service's message.
/// </summary>
internal sealed class ProjectIdentityResponse : FileRequestBase
{
}
