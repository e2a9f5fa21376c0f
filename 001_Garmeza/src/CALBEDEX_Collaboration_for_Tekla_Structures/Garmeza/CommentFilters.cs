/// <summary>
/// Comment filter type that adds no members to its validator base.
/// </summary>
internal sealed class CommentFilters : EntityValidator2<ModelNode2>
{
}
