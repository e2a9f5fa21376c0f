/// <summary>
/// Extra data that a scene node carries (SceneNode.Metadata). Nothing in the code base reads its members.
/// </summary>
internal sealed class NodeMetadata {
}
