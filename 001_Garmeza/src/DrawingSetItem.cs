/// <summary>
/// One item of a request for a drawing set (IProjectRepository.GetDrawingSet): the id of the item.
/// </summary>
public sealed class DrawingSetItem
{
	private readonly long id;

	public DrawingSetItem(long id) => this.id = id;

	public long GetId() => this.id;
}
