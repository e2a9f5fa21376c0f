/// <summary>
/// Turns a LanguageTranslation into a new Translation holding the same language id, language value
/// and translations dictionary; a null input returns null.
/// </summary>
internal static class TranslationMapping
{
	internal static Translation ToTranslation(this LanguageTranslation languageTranslation)
	{
		if (languageTranslation == null)
		{
			return null;
		}
		Translation translation = new Translation();
		translation.SetLanguageId(languageTranslation.LanguageID);
		translation.SetLanguageValue(languageTranslation.LanguageValue);
		translation.SetTranslations(languageTranslation.Translations);
		return translation;
	}
}
