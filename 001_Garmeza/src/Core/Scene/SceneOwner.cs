/// <summary>
/// The owner that a scene node belongs to (SceneNode.Owner). Nothing in the code base reads its members.
/// </summary>
internal sealed class SceneOwner {
}
