/*
 * Holds a language id, its language value and a dictionary of translations behind get/set method
 * pairs with no checks. The dictionary is stored by reference, so later changes made by the caller
 * show through here.
 */
using System.Collections.Generic;

public sealed class Translation
{
	private string _languageId;

	private string _languageValue;

	private Dictionary<string, string> _translations;

	public string GetLanguageId()
	{
		return _languageId;
	}

	public void SetLanguageId(string value)
	{
		_languageId = value;
	}

	public string GetLanguageValue()
	{
		return _languageValue;
	}

	public void SetLanguageValue(string value)
	{
		_languageValue = value;
	}

	public Dictionary<string, string> GetTranslations()
	{
		return _translations;
	}

	public void SetTranslations(Dictionary<string, string> value)
	{
		_translations = value;
	}
}
