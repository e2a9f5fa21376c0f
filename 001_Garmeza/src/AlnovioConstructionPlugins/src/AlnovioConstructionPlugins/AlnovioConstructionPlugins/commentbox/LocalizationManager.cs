/*
 * Holds process-wide translation state in static fields: the active language pair, its key, and a
 * key-to-text dictionary parsed from the pair. SetLanguage resolves a language per user through
 * the cache provider and the API callback, while SwitchLanguage loads one by id. Both then apply
 * it, save its key to the settings store and notify listeners. Translate looks keys up in the
 * dictionary and falls back to the key itself.
 */
using System;
using System.Collections.Generic;
using System.Threading;

internal sealed class LocalizationManager
{
    public delegate void LanguageChangedHandler(NamedPair p0);

    /// <summary>
    /// Changed only through the compare-and-swap loops below, so handlers added or removed
    /// concurrently are not lost.
    /// </summary>
    private static LanguageChangedHandler onLanguageChangeHandler;

    public static ILogSink Provider = new FileCache();

    public static ISettingsStore History = new LabelledItem();

    /// <summary>
    /// The key of Current, which ApplyLanguage compares against so it can skip parsing the same
    /// language again.
    /// </summary>
    private static string _currentLanguageID = null;

    public static NamedPair Current = null;

    /// <summary>
    /// Null until a language is applied, and Translate returns keys unchanged while it is null.
    /// </summary>
    private static Dictionary<string, string> _dictionary = null;

    /// <summary>
    /// Holds the userMail last resolved, so ResolveLanguage queries again only when it changes or
    /// no language is current.
    /// </summary>
    private static string _lastLanguageId = null;

    /// <summary>
    /// Set by SetLanguage and handed to GetOrAddPair for the per-user lookup.
    /// </summary>
    private static Func<string, string, NamedPair> _apiRequest = null;

    public static void AddChangeListener(LanguageChangedHandler handler)
    {
        LanguageChangedHandler current = onLanguageChangeHandler;
        LanguageChangedHandler previous;
        do
        {
            previous = current;
            LanguageChangedHandler combined = (LanguageChangedHandler)Delegate.Combine(previous, handler);
            // Retries whenever another thread replaced the delegate between the read and the swap.
            current = Interlocked.CompareExchange(ref onLanguageChangeHandler, combined, previous);
        }
        while (current != previous);
    }

    public static void RemoveChangeListener(LanguageChangedHandler handler)
    {
        LanguageChangedHandler current = onLanguageChangeHandler;
        LanguageChangedHandler previous;
        do
        {
            previous = current;
            // Removing a handler that was never added leaves the chain unchanged.
            LanguageChangedHandler reduced = (LanguageChangedHandler)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange(ref onLanguageChangeHandler, reduced, previous);
        }
        while (current != previous);
    }

    public static void SetLanguage(string userEmail, string forceLanguage, string cachePath, Func<string, string, NamedPair> cspApi, bool force)
    {
        _apiRequest = cspApi;
        // The cache path is set before any lookup. A forced language is saved first, so
        // ResolveLanguage reads it from History.
        Provider.SetLogPath(cachePath);
        if (!string.IsNullOrEmpty(forceLanguage))
        {
            History.SetSetting(forceLanguage);
        }
        NamedPair languageSettings = ResolveLanguage(userEmail);
        ApplyLanguage(languageSettings, force);
        if (languageSettings != null)
        {
            History.SetSetting(languageSettings.Key);
        }
        // Listeners run even when nothing changed, and they may receive null when no language
        // could be resolved.
        onLanguageChangeHandler?.Invoke(Current);
    }

    public static void SwitchLanguage(string forceLanguage, string cachePath, bool force)
    {
        Provider.SetLogPath(cachePath);
        if (!string.IsNullOrEmpty(forceLanguage))
        {
            History.SetSetting(forceLanguage);
        }
        NamedPair language = Provider.GetNamedPair(forceLanguage);
        // An unknown language keeps the current one. Only when nothing is current can a null
        // result reach ApplyLanguage and clear all state.
        if (Current != null && language == null)
        {
            return;
        }
        ApplyLanguage(language, force);
        if (language != null)
        {
            History.SetSetting(language.Key);
        }
        onLanguageChangeHandler?.Invoke(Current);
    }

    private static NamedPair ResolveLanguage(string userMail)
    {
        NamedPair result = null;
        if (userMail == null)
        {
            // With the same mail as the previous call and a language already current, the lookup
            // is skipped, so result stays null and Current is returned.
            if (Current == null || userMail != _lastLanguageId)
            {
                result = Provider.GetNamedPair(History.GetSetting());
                _lastLanguageId = userMail;
            }
        }
        else if (Current == null || userMail != _lastLanguageId)
        {
            // The per-user lookup comes first, and the saved setting is used as the fallback.
            result = Provider.GetOrAddPair(userMail, History.GetSetting(), _apiRequest) ?? Provider.GetNamedPair(History.GetSetting());
            _lastLanguageId = userMail;
        }
        if (result == null && Current != null)
        {
            return Current;
        }
        return result;
    }

    public static NamedPair GetCurrent()
    {
        return Current;
    }

    private static void ApplyLanguage(NamedPair setting, bool overwrite)
    {
        if (setting == null)
        {
            Current = null;
            _currentLanguageID = null;
            _dictionary = null;
            return;
        }
        string languageId = Provider.GetPairKey(setting);
        // The same language without overwrite is a no-op, so repeated calls do not rebuild the
        // dictionary.
        if (Current != null && _currentLanguageID != null && _currentLanguageID.Equals(languageId) && !overwrite)
        {
            return;
        }
        Current = setting;
        _currentLanguageID = languageId;
        _dictionary = new Dictionary<string, string>();
        // Each line is key TAB text. Lines with fewer than two fields are ignored, extra fields
        // are dropped, and a later duplicate key wins. Example: "OK\tOkay\r\nBye" yields only
        // OK→Okay.
        string[] lines = setting.Value.Split(new char[2] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        foreach (string line in lines)
        {
            string[] parts = line.Split('\t');
            if (parts.Length >= 2)
            {
                _dictionary[parts[0]] = parts[1];
            }
        }
    }

    public static string Translate(string key)
    {
        return Translate(key, new object[0]);
    }

    public static string Translate(string key, object[] formatArguments)
    {
        string result;
        try
        {
            if (key == string.Empty)
            {
                return string.Empty;
            }
            string text;
            if (_dictionary == null)
            {
                text = key;
            }
            else if (!_dictionary.ContainsKey(key))
            {
                text = key;
            }
            else
            {
                text = _dictionary[key];
            }
            // Turns a doubled backslash before n into a single one before formatting.
            text = text.Replace("\\\\n", "\\n");
            result = string.Format(text, formatArguments);
        }
        catch (Exception ex)
        {
            // Bad format strings, such as {1} with one argument or stray braces, are reported here
            // and the raw key is returned.
            Provider.GetErrorHandler().Invoke("Dialog translation \"" + key + "\" failed. Missing format arguments? ", ex);
            result = key;
        }
        return result;
    }

    public static string TranslateWithFallback(string key, string customFormat, object[] formatArguments)
    {
        string text = Translate(key, formatArguments);
        string result;
        // Output equal to the key means the key was missing, formatting failed or the translation
        // matches the key. Exceptions from customFormat propagate.
        if (text == key)
        {
            result = string.Format(customFormat, formatArguments);
        }
        else
        {
            result = text;
        }
        return result;
    }

    public static void SetErrorHandler(Action<string, Exception> handler)
    {
        Provider.SetErrorHandler(handler);
    }

    public static void SetLogHandler(Action<string> handler)
    {
        Provider.SetMessageHandler(handler);
    }

    public static bool HasTranslation(string key)
    {
        if (_dictionary != null)
        {
            // Returns false when no language has been applied.
            return _dictionary.ContainsKey(key);
        }
        return false;
    }
}
