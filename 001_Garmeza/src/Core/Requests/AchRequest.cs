/// <summary>
/// Request for the user's session state, the project opened last (IEntityMapper.MapSessionRequest); the service answers with a RecentProjectsState.
/// </summary>
internal sealed class AchRequest : RequestBase<RecentProjectsState> {
}
