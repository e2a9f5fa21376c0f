/// <summary>
/// Request type over FlowSettings that carries only a project id.
/// </summary>
internal sealed class ProjectScope : RequestBase<FlowSettings>
{
	public long ProjectID { get; set; }
}
