/// <summary>
/// Builds layer requests that use the stored order (starting at 1) and the given message number,
/// and carry the name and title as two pool-keyed parameters. The constructor stores work_dir as
/// the name and passes the help mark to the base builder.
/// </summary>
internal sealed class LayerFactory : TimedXmlElementBuilder
{
	protected string Name;

	protected string Title;

	protected int Order = 1;

	public LayerFactory(string work_dir, string title, string help_mark) : base(help_mark, false)
	{
		this.Name = work_dir;
		this.Title = title;
	}

	protected Layers.BuildRequest CreateLayer(string msg_no)
	{
		Layers.BuildRequest request = new Layers.BuildRequest(msg_no, this.Order, 1);
		request.add_parameter(StringPool.GetString(744466574), this.Name);
		request.add_parameter(StringPool.GetString(744466610), this.Title);
		return request;
	}
}
