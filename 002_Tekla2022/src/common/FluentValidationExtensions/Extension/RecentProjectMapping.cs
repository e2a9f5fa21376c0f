/// <summary>
/// Maps a UserProjectState to a ProjectInfo2 holding its last-opened value and, when present, its
/// latest project id as a LongId; null input gives null.
/// </summary>
internal static class RecentProjectMapping
{
    internal static ProjectInfo2 ToRecentProject(this UserProjectState state)
    {
        if (state == null)
            return null;
        var projectInfo = new ProjectInfo2();
        projectInfo.SetLastOpened(state.LastLogProjectOpen);
        var latestProjectId = state.LatestProjectID;
        projectInfo.SetProjectId(latestProjectId.HasValue ? (LongId) latestProjectId.Value : (LongId?) null);
        return projectInfo;
    }
}
