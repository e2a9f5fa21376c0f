/// <summary>
/// Minimal ISettingsStore keeping one string setting, null until set.
/// </summary>
internal sealed class LabelledItem : ISettingsStore
{
	public string GetSetting()
	{
		return this.setting;
	}

	public void SetSetting(string value)
	{
		this.setting = value;
	}

	private string setting;
}
