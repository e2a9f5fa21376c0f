/// <summary>
/// Gets and sets one string setting.
/// </summary>
internal interface ISettingsStore {
    string GetSetting();

    void SetSetting(string value);
}
