#nullable disable
/// <summary>
/// The owner of a project item (ProjectItem.GetOwner/SetOwner). Nothing in the code base reads its members.
/// </summary>
internal sealed class ProjectItemOwner
{
}
