/// <summary>
/// Request for the service's status (IEntityMapper.MapStatusRequest); the service answers with a StatusResponse.
/// </summary>
internal sealed class YaRequest : RequestBase<StatusResponse> {
}
