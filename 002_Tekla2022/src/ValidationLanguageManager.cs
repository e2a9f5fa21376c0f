/*
 * Installs a custom FluentValidation language manager globally. While enabled, message keys pass
 * through Localizer.Translate; when disabled, they come back unchanged.
 */
using FluentValidation.Resources;
using System.Globalization;

/// <summary>
/// FluentValidation - 驗證框架 管理器
/// </summary>
internal sealed class ValidationLanguageManager : ILanguageManager
{
    private bool _enabled;
    private CultureInfo _currentCulture;

    /// <summary>
    /// Replaces the global manager and switches it on. Call this before validators build their
    /// messages.
    /// </summary>
    public static void RegisterLanguageManager()
    {
        FluentValidation.ValidatorOptions.Global.LanguageManager = new ValidationLanguageManager();
        FluentValidation.ValidatorOptions.Global.LanguageManager.Enabled = true;
    }

    public bool Enabled
    {
        get => _enabled;
        set => _enabled = value;
    }

    public CultureInfo Culture
    {
        get => _currentCulture;
        set => _currentCulture = value;
    }

    public string GetString(string key, CultureInfo culture = null)
    {
        // Both the culture argument and the Culture property are ignored. The result depends only
        // on the key.
        return !Enabled ? key : Localizer.Translate(key);
    }
}
