/// <summary>
/// Tree node in first-child, next-sibling form that holds fixed data and a replaceable context; the
/// constructor takes the next sibling and leaves child null.
/// </summary>
[SchemaVersion(2)]
[Payload(0)]
internal sealed class TreeNode
{
	public readonly LongPoint data;

	public TreeNode child;

	public TreeNode sibling;

	public NodeContext context;

	public TreeNode(LongPoint data, NodeContext context, TreeNode sibling)
	{
		this.data = data;
		this.context = context;
		child = null;
		this.sibling = sibling;
	}
}
