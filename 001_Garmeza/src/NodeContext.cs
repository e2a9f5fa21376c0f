/// <summary> The context that a TreeNode is placed in (kept with the node as it is handed on; it carries no data of its own). </summary>
internal sealed class NodeContext
{
}
