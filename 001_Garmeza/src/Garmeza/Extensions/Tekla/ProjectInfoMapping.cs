/// <summary>
/// Turns a RecentProjectsState into a Snapshot holding its last project-open timestamp and, when
/// present, its latest project ID as the revision; null state returns null.
/// </summary>
internal static class ProjectInfoMapping
{
    internal static Snapshot ToProjectInfo(this RecentProjectsState state)
    {
        if (state == null)
        {
            return null;
        }
        Snapshot snapshot = new Snapshot();
        snapshot.SetTimestamp(state.LastLogProjectOpen);
        snapshot.SetRevision(state.LatestProjectID.HasValue ? (LongId?)(LongId)state.LatestProjectID.Value : null);
        return snapshot;
    }
}
