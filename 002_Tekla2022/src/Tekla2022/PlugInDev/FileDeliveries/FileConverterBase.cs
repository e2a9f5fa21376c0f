/*
 * Abstract base that resolves each BoundsShape to a stream reader built by a subclass, either from
 * a source file's bytes (ConvertBytes) or from a path (ConvertPath). ProcessItems first records
 * the dfh bytes of shapes that carry neither the kml nor the kmm flag. It then, per shape, builds
 * a key from kma and both flags and tries byte conversion through PrimaryCache, then path
 * conversion through SecondaryCache, then a fallback path. A cached null marks a failed conversion
 * so it is not retried, except for pdf. Every reader whose TryGetName succeeds is recorded in
 * ResolvedConverters, and DisposeAll flushes these readers and releases the font library.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;

internal abstract class FileConverterBase
{
    /// <summary>
    /// ORed with shape.kmp as the reload argument of every TryGetName call.
    /// </summary>
    public bool ForceReload;
    /// <summary>
    /// Null callbacks are replaced with no-op delegates in the constructor, so both can be invoked
    /// without a null check.
    /// </summary>
    private Action<object> verboseCallback;
    private Action<object> errorCallback;
    public abstract IStreamReader ConvertBytes(byte[] data, ConvertOptions options);
    public abstract IStreamReader ConvertPath(string path, bool optionA, bool optionB);
    public abstract bool IsAvailable();
    protected SharpFont.Library FontLibrary = new SharpFont.Library();
    /// <summary>
    /// Readers that produced a result, keyed by BuildKey. Resolution paths keep the first reader
    /// stored for a key, while CachePath and fresh conversions overwrite it.
    /// </summary>
    public Dictionary<string, IStreamReader> ResolvedConverters = new Dictionary<string, IStreamReader>();
    /// <summary>
    /// Per key, the shape's kmo value after byte conversion, and false after path conversion or
    /// fallback.
    /// </summary>
    public Dictionary<string, bool> ResolvedFlags = new Dictionary<string, bool>();
    /// <summary>
    /// Reader from ConvertBytes per key. A stored null records a failed non-pdf conversion, so
    /// later shapes with the same key return false without converting again.
    /// </summary>
    protected Dictionary<string, IStreamReader> PrimaryCache = new Dictionary<string, IStreamReader>();
    /// <summary>
    /// Reader from ConvertPath per key, with the same null convention. It is also filled by
    /// WriteOutputVariants and ApplyFallback.
    /// </summary>
    public Dictionary<string, IStreamReader> SecondaryCache = new Dictionary<string, IStreamReader>();
    /// <summary>
    /// Keys whose byte conversion succeeded with non-zero ConvertOptions.
    /// </summary>
    public HashSet<string> FlaggedNames = new HashSet<string>();
    protected FileConverterBase(Action<object> verbose, Action<object> error, bool forceReload = false)
    {
        this.verboseCallback = verbose ?? new Action<object>(delegate (object value) { });
        this.errorCallback = error ?? new Action<object>(delegate (object value) { });
        this.ForceReload = forceReload;
    }
    public void DisposeAll()
    {
        foreach (IStreamReader reader in ResolvedConverters.Values)
            reader.Flush();
        if (!FontLibrary.IsDisposed)
            FontLibrary.Dispose();
    }
    /// <summary>
    /// The message is reassigned for each group, so only the last group's first failure message is
    /// returned.
    /// </summary>
    public void ProcessGroups(List<FileCatalog.CatalogState> groups, Dictionary<string, SourceFile> sourceFiles, FileCatalog.filetypes fileType, out string message)
    {
        FileCatalog.CatalogState state;
        message = string.Empty;
        foreach (FileCatalog.CatalogState item in groups)
        {
            state = item;
            ProcessItems(state.fld(), sourceFiles, fileType, out message);
        }
    }
    /// <summary>
    /// The bool argument is unused and the failure message is discarded.
    /// </summary>
    public void ProcessItems(IEnumerable<BoundsShape> shapes, Dictionary<string, SourceFile> sourceFiles, FileCatalog.filetypes fileType, bool flag)
    {
        ProcessItems(shapes, sourceFiles, fileType, out string text);
    }
    /// <summary>
    /// For each file, four path readers are built from dfg: one keyed by the full dfi with both
    /// options false, and three keyed by dfi's name without extension plus a pooled suffix, for
    /// options (false, true), (true, false) and (true, true). Exceptions from conversion propagate.
    /// </summary>
    public void WriteOutputVariants(List<SourceFile> files)
    {
        SourceFile file;
        foreach (SourceFile item in files)
        {
            file = item;
            CachePath(file.dfi, file.dfg, false, false);
            string nom = Path.GetFileNameWithoutExtension(file.dfi) + StringPool.GetString(744487181);
            CachePath(nom, file.dfg, false, true);
            nom = Path.GetFileNameWithoutExtension(file.dfi) + StringPool.GetString(744487229);
            CachePath(nom, file.dfg, true, false);
            nom = Path.GetFileNameWithoutExtension(file.dfi) + StringPool.GetString(744487211);
            CachePath(nom, file.dfg, true, true);
        }
    }

    public void ProcessItems(IEnumerable<BoundsShape> shapes, Dictionary<string, SourceFile> sourceFiles, FileCatalog.filetypes fileType, out string message)
    {
        message = string.Empty;
        // First pass: keep the dfh bytes per kma path, taken only from shapes with neither kml nor
        // kmm set and only when the bytes are non-empty.
        Dictionary<string, byte[]> dictionary = new Dictionary<string, byte[]>();
        BoundsShape shape;
        foreach (BoundsShape candidate in shapes)
        {
            shape = candidate;
            bool flag = shape.kml;
            if (!flag)
            {
                bool flag2 = shape.kmm;
                if (!flag2)
                {
                    bool flag3 = sourceFiles.TryGetValue(shape.kma, out SourceFile file);
                    if (flag3)
                    {
                        bool flag4 = file.dfh != null && file.dfh.Length != 0;
                        if (flag4)
                        {
                            dictionary[shape.kma] = file.dfh;
                        }
                    }
                }
            }
        }
        // Second pass: resolve each shape by bytes, then path, then fallback. The shape itself may
        // be modified along the way.
        foreach (BoundsShape entry in shapes)
        {
            BoundsShape current = entry;
            string text = BuildKey(current);
            string text2 = current.kma ?? string.Empty;
            if (fileType == FileCatalog.filetypes.pdf)
            {
                // For pdf, a pooled seven-character prefix is stripped from the path before the
                // sourceFiles lookup.
                text2 = ((text2.Length >= 7 && text2.Substring(0, 7) == StringPool.GetString(744487250)) ? text2.Substring(7) : text2);
            }
            if (!sourceFiles.TryGetValue(text2, out SourceFile sourceFile))
            {
                // A path with no source file skips both conversions and goes straight to the
                // fallback.
                this.ApplyFallback(current);
            }
            else
            {
                string primaryMessage;
                if (!TryResolvePrimary(text, text2, dictionary, sourceFile, current, out primaryMessage, fileType))
                {
                    // Only the first non-empty-path failure message across all shapes is kept.
                    message = ((message == string.Empty) ? primaryMessage : message);
                    if (fileType == FileCatalog.filetypes.pdf)
                    {
                        // For pdf, the prefix is put back on shape.kma so the secondary key
                        // includes it, and the path is rewritten by NormalizeKey before path
                        // conversion.
                        current.kma = StringPool.GetString(744487250) + text2;
                        text = BuildKey(current);
                        text2 = this.NormalizeKey(text2);
                    }
                    string secondaryMessage;
                    if (!this.TryResolveSecondary(text, text2, current, out secondaryMessage, fileType))
                    {
                        message = ((message == string.Empty) ? secondaryMessage : message);
                        this.ApplyFallback(current);
                    }
                }
            }
        }
    }
    private bool TryResolvePrimary(string key, string path, Dictionary<string, byte[]> hashes, SourceFile file, BoundsShape shape, out string message, FileCatalog.filetypes fileType)
    {
        message = string.Empty;
        // A cached null, or a cached reader whose TryGetName fails, returns false without
        // converting again.
        bool flag = this.PrimaryCache.TryGetValue(key, out IStreamReader reader);
        if (flag)
        {
            bool flag2 = reader != null;
            if (flag2)
            {
                bool thumbnailCreated = reader.TryGetName(shape, shape.kmp || this.ForceReload, out message);
                if (thumbnailCreated)
                {
                    // Only the first success for a key is recorded. Later successes reuse the
                    // entry without overwriting it.
                    bool flag4 = !this.ResolvedConverters.ContainsKey(key);
                    if (flag4)
                    {
                        this.ResolvedConverters[key] = reader;
                        this.ResolvedFlags[key] = shape.kmo;
                    }
                    return true;
                }
            }
        }
        else
        {
            // Option flags are set only when this file's dfh equals the bytes recorded for the
            // path in the first pass. For example, a matching shape with kmm true and kml false
            // gets options bql.
            ConvertOptions options = 0;
            if (hashes.TryGetValue(path, out byte[] hash))
            {
                if (file.dfh.SequenceEqual(hash))
                {
                    if (shape.kmm)
                    {
                        options |= ConvertOptions.bql;
                    }
                    if (shape.kml)
                    {
                        options |= ConvertOptions.bqm;
                    }
                }
            }
            // For pdf, the shape's flags are applied even without a byte match.
            if (fileType == FileCatalog.filetypes.pdf && options == 0)
            {
                if (shape.kmm)
                {
                    options |= ConvertOptions.bql;
                }
                if (shape.kml)
                {
                    options |= ConvertOptions.bqm;
                }
            }
            bool thumbnailCreated = this.TryConvertBytes(shape, key, file.dfh, options, out message);
            if (thumbnailCreated)
            {
                if (options != 0)
                {
                    FlaggedNames.Add(key);
                }
                return true;
            }
            // Non-pdf failures are cached as null to stop retries, while pdf is tried again for
            // every shape.
            if (fileType != FileCatalog.filetypes.pdf)
            {
                this.PrimaryCache[key] = null;
            }
        }
        return false;
    }
    private bool TryResolveSecondary(string key, string path, BoundsShape shape, out string message, FileCatalog.filetypes fileType)
    {
        message = string.Empty;
        bool flag = this.SecondaryCache.TryGetValue(key, out IStreamReader reader);
        if (flag)
        {
            // Path-based results always clear kmo on the shape and record false in ResolvedFlags.
            shape.kmo = false;
            flag = (reader != null);
            if (flag)
            {
                flag = reader.TryGetName(shape, shape.kmp || this.ForceReload, out message);
                if (flag)
                {
                    bool flag2 = !this.ResolvedConverters.ContainsKey(key);
                    if (flag2)
                    {
                        this.ResolvedConverters[key] = reader;
                        this.ResolvedFlags[key] = false;
                    }
                    return true;
                }
            }
        }
        else
        {
            bool flag3 = this.TryConvertPath(shape, key, path, shape.kmm, shape.kml);
            if (flag3)
                return true;
            if (fileType != FileCatalog.filetypes.pdf)
                this.SecondaryCache[key] = null;
        }
        return false;
    }
    private bool TryConvertBytes(BoundsShape shape, string key, byte[] data, ConvertOptions options, out string message)
    {
        message = string.Empty;
        try
        {
            IStreamReader reader = this.ConvertBytes(data, options);
            if (reader != null)
            {
                // The reader is cached even if TryGetName then fails, so later shapes with this
                // key reuse it.
                this.PrimaryCache[key] = reader;
                bool thumbnailCreated = reader.TryGetName(shape, shape.kmp || this.ForceReload, out message);
                if (thumbnailCreated)
                {
                    this.ResolvedConverters[key] = reader;
                    this.ResolvedFlags[key] = shape.kmo;
                    return true;
                }
            }
        }
        catch (ConversionException ex0)
        {
            this.errorCallback(StringPool.GetString(744487236) + ex0.ToString());
        }
        catch (Exception ex)
        {
            message = ex.Message;
            this.errorCallback(StringPool.GetString(744487236) + ex.ToString());
            throw;
        }
        return false;
    }
    private bool TryConvertPath(BoundsShape shape, string key, string path, bool optionA, bool optionB)
    {
        try
        {
            shape.kmo = false;
            IStreamReader reader = this.ConvertPath(path, optionA, optionB);
            if (reader != null)
            {
                this.SecondaryCache[key] = reader;
                string name;
                // The name produced here is discarded, so the secondary failure message stays
                // empty on a fresh conversion.
                bool thumbnailCreated = reader.TryGetName(shape, shape.kmp || this.ForceReload, out name);
                if (thumbnailCreated)
                {
                    this.ResolvedConverters[key] = reader;
                    this.ResolvedFlags[key] = false;
                    return true;
                }
            }
        }
        catch (Exception ex)
        {
            this.errorCallback(StringPool.GetString(744487264) + ex.ToString());
            throw;
        }
        return false;
    }
    /// <summary>
    /// Builds and stores a path reader without calling TryGetName, overwriting both SecondaryCache
    /// and ResolvedConverters for the key. A null reader leaves both unchanged and returns false.
    /// </summary>
    private bool CachePath(string key, string path, bool optionA, bool optionB)
    {
        bool result = false;
        try
        {
            IStreamReader reader = ConvertPath(path, optionA, optionB);
            if (reader != null)
            {
                this.SecondaryCache[key] = reader;
                this.ResolvedConverters[key] = reader;
                result = true;
            }
        }
        catch (Exception ex)
        {
            this.errorCallback(StringPool.GetString(744487264) + ex.ToString());
            throw;
        }
        return result;
    }
    private void ApplyFallback(BoundsShape shape)
    {
        // The shape is repointed to a pooled fallback path before the key is built, so the key
        // reflects that path and the shape's flags.
        shape.kma = StringPool.GetString(744487358);
        string key = BuildKey(shape);
        // The loop walks backwards so each removal does not shift characters still to be checked.
        // Control characters other than '\n' are dropped, e.g. "ab\t\nc" becomes "ab\nc".
        for (int i = shape.kmi.Length - 1; i > -1; i--)
        {
            bool flag = char.IsControl(shape.kmi[i]);
            if (flag)
            {
                bool flag2 = !shape.kmi[i].Equals('\n');
                if (flag2)
                {
                    shape.kmi = shape.kmi.Remove(i, 1);
                }
            }
        }
        // A fallback reader is ensured only when text remains after cleaning, and an existing
        // non-null cached reader is reused.
        if (shape.kmi.Length > 0)
        {
            bool flag3 = !this.SecondaryCache.TryGetValue(key, out IStreamReader reader) || reader == null;
            if (flag3)
            {
                reader = this.ConvertPath(StringPool.GetString(744487358), shape.kmm, shape.kml);
                if (reader != null)
                {
                    this.ResolvedConverters[key] = reader;
                    this.SecondaryCache[key] = reader;
                    this.ResolvedFlags[key] = false;
                }
                else
                {
                    // Failing to build the fallback reader is fatal: it is reported and an
                    // exception is thrown, which aborts ProcessItems.
                    this.errorCallback(StringPool.GetString(744487337));
                    throw new Exception(StringPool.GetString(744487337));
                }
            }
        }
    }
    public static string BuildKey(BoundsShape shape)
    {
        // The key is kma, a separator, then one of two pooled markers for kml and one for kmm, so
        // one path can have up to four keys.
        return shape.kma + StringPool.GetString(744487412) + (shape.kml ? StringPool.GetString(744384145) : StringPool.GetString(744384137)) + (shape.kmm ? StringPool.GetString(744384145) : StringPool.GetString(744384137));
    }
    /// <summary>
    /// Cuts the value at the first occurrence of either of two pooled markers, keeps the part after
    /// the first occurrence of a third, then maps five specific results to replacements. Two of
    /// those map to the same fallback path that ApplyFallback uses.
    /// </summary>
    private string NormalizeKey(string value)
    {
        int num = value.IndexOf(StringPool.GetString(744401986));
        bool flag = num >= 0;
        if (flag)
        {
            value = value.Substring(0, num);
        }
        num = value.IndexOf(StringPool.GetString(744360157));
        bool flag2 = num >= 0;
        if (flag2)
        {
            value = value.Substring(0, num);
        }
        num = value.IndexOf(StringPool.GetString(744363019));
        bool flag3 = num >= 0;
        if (flag3)
        {
            value = value.Substring(num + 1, value.Length - num - 1);
        }
        if (value == StringPool.GetString(744487404))
            value = StringPool.GetString(744474196);
        else if (value == StringPool.GetString(744474132))
            value = StringPool.GetString(744474238);
        else if (value == StringPool.GetString(744474114))
            value = StringPool.GetString(744474221);
        else if (value == StringPool.GetString(744474158))
            value = StringPool.GetString(744487358);
        else if (value == StringPool.GetString(744474144))
            value = StringPool.GetString(744487358);
        return value;
    }
}
