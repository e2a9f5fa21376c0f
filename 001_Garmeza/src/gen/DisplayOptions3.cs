/// <summary>
/// Mutable holder for an enabled flag, a visible flag and a label, exposed through get/set method
/// pairs with no validation; the flags start false and the label starts null.
/// </summary>
internal sealed class DisplayOptions3
{
	private bool enabled;

	private bool visible;

	private string label;

	public bool GetEnabled()
	{
		return enabled;
	}

	public void SetEnabled(bool value)
	{
		enabled = value;
	}

	public bool GetVisible()
	{
		return visible;
	}

	public void SetVisible(bool value)
	{
		visible = value;
	}

	public string GetLabel()
	{
		return label;
	}

	public void SetLabel(string value)
	{
		label = value;
	}
}
