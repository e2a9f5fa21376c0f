/// <summary>
/// Converts a LanguageModel to a ConfigPayload, using its ID as the code, its value as the label
/// and its translations as the values. Null input gives null.
/// </summary>
internal static class LanguageConverter
{
    internal static ConfigPayload ToLanguageRecord(this LanguageModel languageModel)
    {
        if (languageModel == null)
        {
            return null;
        }
        ConfigPayload payload = new ConfigPayload();
        payload.SetCode(languageModel.LanguageID);
        payload.SetLabel(languageModel.LanguageValue);
        payload.SetValues(languageModel.Translations);
        return payload;
    }
}
