/// <summary>
/// One item of a request for a drawing set (IProjectRepository.GetDrawingSet): the id of the item.
/// </summary>
public sealed class bqi
{
	private readonly long id;

	public bqi(long id) => this.id = id;

	public long GetId() => this.id;
}
