/// <summary>
/// Plain holder for a title, a description, a tag and an enabled flag, each read and written
/// through its own Get and Set pair with no checks.
/// </summary>
internal sealed class MixedSettings
{
	private string title;

	private bool enabled;

	private string description;

	private string tag;

	public string GetTitle()
	{
		return title;
	}

	public void SetTitle(string value)
	{
		title = value;
	}

	public bool GetEnabled()
	{
		return enabled;
	}

	public void SetEnabled(bool value)
	{
		enabled = value;
	}

	public string GetDescription()
	{
		return description;
	}

	public void SetDescription(string value)
	{
		description = value;
	}

	public string GetTag()
	{
		return tag;
	}

	public void SetTag(string value)
	{
		tag = value;
	}
}
