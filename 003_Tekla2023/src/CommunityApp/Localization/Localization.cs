/*
 * Keeps one process-wide translation catalog in static state. LoadCatalog and SetLanguage store
 * the language in Logger, resolve a ConfigEntry through Backend and pass it to ApplyCatalog.
 * ApplyCatalog parses the entry's tab-separated lines into a key-to-text dictionary, and the
 * catalogChanged handlers are then given the current catalog. Translate reads that dictionary. A
 * missing key falls back to the key itself, and the result is formatted with the caller's
 * arguments.
 */
using System;
using System.Collections.Generic;

internal sealed class Localization
{
    /// <summary>
    /// Raised after every LoadCatalog call and after every SetLanguage call that does not return
    /// early; handlers may receive null.
    /// </summary>
    private static event CatalogChangedHandler catalogChanged;

    public static ILocalization Backend = new LocalizationStore();
    public static IStringSetting Logger = new CaptionedItem();
    /// <summary>
    /// Value from Backend.GetEntryValue for the applied entry; an equal value lets ApplyCatalog
    /// skip reparsing.
    /// </summary>
    private static string catalogHash = null;
    public static ConfigEntry CurrentCatalog = null;
    private static Dictionary<string, string> translations = null;
    private static string lastCatalogName = null;
    private static Func<string, string, ConfigEntry> catalogResolver = null;

    public static void AddChangedHandler(CatalogChangedHandler handler)
    {
        catalogChanged += handler;
    }

    public static void RemoveChangedHandler(CatalogChangedHandler handler)
    {
        catalogChanged -= handler;
    }

    public static void LoadCatalog(string catalogName, string language, string directory, Func<string, string, ConfigEntry> resolver, bool force)
    {
        // Stored so that ResolveCatalog can pass it to GetOrAddEntry.
        catalogResolver = resolver;
        Backend.SetDirectory(directory);
        if (!string.IsNullOrEmpty(language))
        {
            // Set before resolving because ResolveCatalog looks entries up by Logger.GetValue();
            // an empty language keeps the previous value.
            Logger.SetValue(language);
        }
        ConfigEntry entry = ResolveCatalog(catalogName);
        ApplyCatalog(entry, force);
        if (entry != null)
        {
            // After a successful lookup, Logger holds the resolved entry's key instead of the
            // requested language.
            Logger.SetValue(entry.Key);
        }
        // Fires even when no entry was found, in which case handlers receive null.
        catalogChanged?.Invoke(CurrentCatalog);
    }

    public static void SetLanguage(string language, string directory, bool force)
    {
        Backend.SetDirectory(directory);
        if (!string.IsNullOrEmpty(language))
        {
            Logger.SetValue(language);
        }
        ConfigEntry entry = Backend.GetEntry(language);
        // An unknown language leaves an active catalog in place and raises no event; with no
        // active catalog, the null entry clears state and the event fires with null.
        if (CurrentCatalog != null && entry == null)
        {
            return;
        }
        ApplyCatalog(entry, force);
        if (entry != null)
        {
            Logger.SetValue(entry.Key);
        }
        catalogChanged?.Invoke(CurrentCatalog);
    }

    private static ConfigEntry ResolveCatalog(string catalogName)
    {
        ConfigEntry entry = null;
        if (catalogName == null)
        {
            // When lastCatalogName is not null, this test is true and the lookup falls back to the
            // current language.
            if (CurrentCatalog == null || catalogName != lastCatalogName)
            {
                entry = Backend.GetEntry(Logger.GetValue());
                lastCatalogName = catalogName;
            }
        }
        else if (CurrentCatalog == null || catalogName != lastCatalogName)
        {
            // Tries the named catalog first and falls back to the language entry when that lookup
            // yields null.
            entry = Backend.GetOrAddEntry(catalogName, Logger.GetValue(), catalogResolver) ?? Backend.GetEntry(Logger.GetValue());
            lastCatalogName = catalogName;
        }
        // A failed or skipped lookup keeps the active catalog, so ApplyCatalog then only compares
        // hashes.
        if (entry == null && CurrentCatalog != null)
        {
            return CurrentCatalog;
        }
        return entry;
    }

    public static ConfigEntry GetCurrentCatalog()
    {
        return CurrentCatalog;
    }

    private static void ApplyCatalog(ConfigEntry entry, bool force)
    {
        if (entry == null)
        {
            CurrentCatalog = null;
            catalogHash = null;
            translations = null;
            return;
        }
        string hash = Backend.GetEntryValue(entry);
        // An unchanged hash skips reparsing unless force is set.
        if (CurrentCatalog != null && catalogHash != null && catalogHash.Equals(hash) && !force)
        {
            return;
        }
        CurrentCatalog = entry;
        catalogHash = hash;
        translations = new Dictionary<string, string>();
        // Splits on CR and LF, skipping empty lines. "Save\tSpeichern" maps "Save" to "Speichern".
        // Lines without a tab are ignored, fields after the second are dropped, and a repeated key
        // takes its last value.
        foreach (string line in entry.Value.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
        {
            string[] parts = line.Split(new char[] { '\t' });
            if (parts.Length >= 2)
            {
                translations[parts[0]] = parts[1];
            }
        }
    }

    public static string Translate(string key)
    {
        return Translate(key, new object[0]);
    }

    public static string Translate(string key, object[] args)
    {
        try
        {
            // A null key makes the lookup or Replace throw; the catch reports the error and
            // returns null.
            if (key == string.Empty)
            {
                return string.Empty;
            }
            string text;
            if (translations == null || !translations.ContainsKey(key))
            {
                text = key;
            }
            else
            {
                text = translations[key];
            }
            text = text.Replace(StringTable.Get(-260670589), StringTable.Get(-260688042));
            // Placeholders without matching arguments throw FormatException, which the catch
            // handles.
            return string.Format(text, args);
        }
        catch (Exception ex)
        {
            // Every exception is reported to the backend's error handler along with the key, and
            // the raw key is returned.
            Backend.GetErrorHandler().Invoke(StringTable.Get(-260618043) + key + StringTable.Get(-260622871), ex);
            return key;
        }
    }

    public static string TranslateFormat(string key, string fallbackFormat, object[] args)
    {
        string text = Translate(key, args);
        // The fallback applies only when the result equals the key exactly. An untranslated key
        // "Count {0}" with argument 5 gives "Count 5", so the fallback is not used.
        if (text == key)
        {
            return string.Format(fallbackFormat, args);
        }
        return text;
    }

    public static void SetErrorHandler(Action<string, Exception> handler)
    {
        Backend.SetErrorHandler(handler);
    }

    public static void SetInfoHandler(Action<string> handler)
    {
        Backend.SetMessageHandler(handler);
    }

    /// <summary>
    /// Returns false while no catalog is loaded.
    /// </summary>
    public static bool HasTranslation(string key)
    {
        if (translations != null)
        {
            return translations.ContainsKey(key);
        }
        return false;
    }

    public delegate void CatalogChangedHandler(ConfigEntry catalog);
}
