internal sealed partial class ReportClient : ServiceClientBase, IModelMapper
{
	/// <summary>
	/// Supplies the service path that Post appends to the base address.
	/// </summary>
	public override string __n986cb8bdee304966232b8831()
	{
		return StringPool.GetString(744453560);
	}
}
