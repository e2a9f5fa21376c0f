/// <summary>
/// Request for the projects that the user may open (IEntityMapper.MapFolderRequest); the service answers with a ProjectListResponse.
/// </summary>
internal sealed class BnaRequest : RequestBase<ProjectListResponse> {
}
