/// <summary>
/// Plain record of a project's code, title and description; new instances start active.
/// </summary>
internal sealed class ProjectData
{
	internal string Code;

	internal string Title;

	internal string Description;

	internal bool IsActive = true;
}
