/// <summary>
/// Request for the context of a project's files (IEntityMapper.MapFileRequest); the service answers with a ProjectContext.
/// </summary>
internal sealed class UtRequest : RequestBase<ProjectContext> {
}
