/// <summary>
/// The service's answer to a YaRequest (IEntityMapper.MapStatusRequest).
/// </summary>
internal sealed class StatusResponse : ListingBase {
}
