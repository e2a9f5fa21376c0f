/// <summary>
/// The service's answer to a UtRequest (IEntityMapper.MapFileRequest).
/// </summary>
internal sealed class ProjectContext : ListingBase {
}
