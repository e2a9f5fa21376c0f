/// <summary>
/// Holds a title, an enabled flag, a description and notes behind paired get and set methods.
/// Values are stored without checks, and until set the flag is false and the strings are null.
/// </summary>
internal sealed class ScheduleOptions
{
	private string title;

	private bool isEnabled;

	private string description;

	private string notes;

	public string GetTitle()
	{
		return title;
	}

	public void SetTitle(string value)
	{
		title = value;
	}

	public bool GetIsEnabled()
	{
		return isEnabled;
	}

	public void SetIsEnabled(bool value)
	{
		isEnabled = value;
	}

	public string GetDescription()
	{
		return description;
	}

	public void SetDescription(string value)
	{
		description = value;
	}

	public string GetNotes()
	{
		return notes;
	}

	public void SetNotes(string value)
	{
		notes = value;
	}
}
