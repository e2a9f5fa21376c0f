/// <summary>
/// Node of a circular doubly linked list; a new node points to itself both ways and has no Parent.
/// </summary>
internal sealed class LinkedNode
{
	public Point2 Value;

	public LinkedNode Previous;

	public LinkedNode Next;

	public NodeCategory Label;

	public LinkInfo Parent;

	public LinkedNode(Point2 value, NodeCategory label)
	{
		Value = value;
		Label = label;
		Previous = this;
		Next = this;
		Parent = null;
	}
}
