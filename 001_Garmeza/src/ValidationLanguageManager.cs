/*
 * A FluentValidation language manager that routes message keys through LocalizationManager.
 */
using System.Globalization;
using FluentValidation.Resources;
using FluentValidation;

internal sealed class ValidationLanguageManager : ILanguageManager
{
	private bool enabled;

	private CultureInfo culture;

	public static void RegisterLanguageManager()
	{
		// Replaces the global manager, so this affects every validator in the process.
		ValidatorOptions.Global.LanguageManager = new ValidationLanguageManager();
		ValidatorOptions.Global.LanguageManager.Enabled = true;
	}

	public bool Enabled
	{
		get
		{
			return this.enabled;
		}
		set
		{
			this.enabled = value;
		}
	}

	public CultureInfo Culture
	{
		get
		{
			return this.culture;
		}
		set
		{
			this.culture = value;
		}
	}

	public string GetString(string key, CultureInfo culture = null)
	{
		// When disabled, the key itself is returned. When enabled, LocalizationManager.Translate
		// receives only the key.
		return this.Enabled ? LocalizationManager.Translate(key) : key;
	}
}
