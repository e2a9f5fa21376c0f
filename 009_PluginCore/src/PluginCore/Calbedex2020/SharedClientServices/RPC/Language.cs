/*
 * Holds one language entry as a key string and a value string.
 */
namespace TalbeZa.SharedClientServices
{
	public class Language
	{
		public string LanguageKey;

		public string LanguageValue;
	}
}
