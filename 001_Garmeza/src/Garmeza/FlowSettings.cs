/// <summary>
/// ListingBase with one read-write UseNewFlow switch, false until set.
/// </summary>
internal sealed class FlowSettings : ListingBase
{
	private bool useNewFlow;

	public bool UseNewFlow
	{
		get
		{
			return useNewFlow;
		}
		set
		{
			useNewFlow = value;
		}
	}
}
