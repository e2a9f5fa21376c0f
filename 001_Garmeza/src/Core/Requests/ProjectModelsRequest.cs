/// <summary>
/// Request for a project's models, answered with ProjectHolder.
/// </summary>
internal sealed class ProjectModelsRequest : RequestBase<ProjectHolder> {
    public long ProjectID;
}
