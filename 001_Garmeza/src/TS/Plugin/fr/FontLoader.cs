/*
 * Resolves a face for each text item: first from embedded font data through LoadFace, then by name
 * through LoadFaceByName, and last a default face loaded by a fixed looked-up name. Results are
 * cached per BuildCacheKey key (label plus Reversed and Mirrored markers), in CandidateFaces for
 * embedded loads and in FallbackFaces for by-name loads. Outside PDF input, a null entry marks a
 * key that failed. Faces that read an item go into LoadedFaces, with EmbedFlags beside them.
 * Subclasses do the actual loading, and DisposeFaces releases the faces at the end.
 */
using System;
using System.IO;
using System.Linq;

internal abstract class FontLoader
{
    protected FontLoader(Action<object> callback_, Action<object> logger_, bool overwrite_ = false)
    {
        // Null callbacks become no-ops, so logger can be called later without null checks.
        callback = callback_ != null ? callback_ : (object id) => { };
        logger = logger_ != null ? logger_ : (object id) => { };

        ForceReload = overwrite_;
    }

    public bool ForceReload;

    private Action<object> callback;
    private Action<object> logger;

    public abstract IBinaryReader LoadFace(byte[] data, FontLoadFlags fontstyle);

    public abstract IBinaryReader LoadFaceByName(string src, bool bold, bool italic);

    public abstract bool IsAvailable();

    protected SharpFont.Library FreeTypeLibrary = new SharpFont.Library();

    /// <summary>
    /// Faces that have read at least one item, keyed by cache key; SaveFontVariants also adds
    /// entries here without any read.
    /// </summary>
    public System.Collections.Generic.Dictionary<string, IBinaryReader> LoadedFaces = new System.Collections.Generic.Dictionary<string, IBinaryReader>();

    /// <summary>
    /// Per cache key, the item's UsesCharIndices for embedded faces, and false for faces loaded by
    /// name.
    /// </summary>
    public System.Collections.Generic.Dictionary<string, bool> EmbedFlags = new System.Collections.Generic.Dictionary<string, bool>();

    /// <summary>
    /// Faces loaded from embedded data; a null value means loading failed for that key and is not
    /// retried.
    /// </summary>
    protected System.Collections.Generic.Dictionary<string, IBinaryReader> CandidateFaces = new System.Collections.Generic.Dictionary<string, IBinaryReader>();

    public System.Collections.Generic.Dictionary<string, IBinaryReader> FallbackFaces = new System.Collections.Generic.Dictionary<string, IBinaryReader>();

    /// <summary>
    /// Cache keys whose embedded face was loaded with Bold or Italic flags.
    /// </summary>
    public System.Collections.Generic.HashSet<string> ModifiedNames = new System.Collections.Generic.HashSet<string>();

    public void DisposeFaces()
    {
        // Resets each loaded face, then disposes the SharpFont library; the IsDisposed check lets
        // this run again without disposing it twice.
        foreach(IBinaryReader f in LoadedFaces.Values)
            f.Reset();

        if(!FreeTypeLibrary.IsDisposed)
            FreeTypeLibrary.Dispose();
    }

    public void ProcessSections(System.Collections.Generic.List<DrawingLoader.DrawingDocument> resources, System.Collections.Generic.Dictionary<string, EmbeddedBlob> resourceMap_, DrawingLoader.filetypes filetype, out string error)
    {
        error = string.Empty;
        foreach(var resource in resources)
            ProcessRequests(resource.GetEntities(), resourceMap_, filetype, out error);
    }

    public void ProcessRequestsDiscard(System.Collections.Generic.IEnumerable<PathText> fonts, System.Collections.Generic.Dictionary<string, EmbeddedBlob> resourceMap_, DrawingLoader.filetypes filetype, bool dummy)
    {
        ProcessRequests(fonts, resourceMap_, filetype, out string error);
    }

    /// <summary>
    /// Registers four by-name entries per blob, all loaded from resource.Name: the Description as
    /// key for the plain face, then its file name without extension plus one of three looked-up
    /// suffixes for the italic, bold, and bold italic faces.
    /// </summary>
    public void SaveFontVariants(System.Collections.Generic.List<EmbeddedBlob> resource_list)
    {
        foreach(var resource in resource_list)
        {
            registerFont(resource.Description, resource.Name, false, false);

            string fallback = Path.GetFileNameWithoutExtension(resource.Description) + ResourceStrings.LookupString(-337300518);
            registerFont(fallback, resource.Name, false, true);

            fallback = Path.GetFileNameWithoutExtension(resource.Description) + ResourceStrings.LookupString(-337300534);
            registerFont(fallback, resource.Name, true, false);

            fallback = Path.GetFileNameWithoutExtension(resource.Description) + ResourceStrings.LookupString(-337300940);
            registerFont(fallback, resource.Name, true, true);
        }
    }

    public void ProcessRequests(System.Collections.Generic.IEnumerable<PathText> fonts, System.Collections.Generic.Dictionary<string, EmbeddedBlob> resourceMap_, DrawingLoader.filetypes filetype, out string error)
    {
        error = string.Empty;

        // First pass gathers embedded data by label for plain requests (neither Reversed nor
        // Mirrored), so styled requests can later check whether they share the plain face's bytes.
        var resourceHashMap = new System.Collections.Generic.Dictionary<string, byte[]>();
        foreach(var fnt in fonts)
        {
            if(fnt.Reversed)
                continue;

            EmbeddedBlob resource;
            if(!fnt.Mirrored && resourceMap_.TryGetValue(fnt.Label, out resource))
            {
                if(resource.Data != null && resource.Data.Length != 0)
                    resourceHashMap[fnt.Label] = resource.Data;
            }
        }

        foreach(var subFnt in fonts)
        {
            string fontformatID = BuildCacheKey(subFnt);
            string fontformatName = subFnt.Label;
            var fontName = fontformatName != null ? fontformatName : string.Empty;
            // For PDF input, a 7-character prefix equal to the looked-up string is removed before
            // the resource lookup.
            if(filetype == DrawingLoader.filetypes.pdf)
                fontName = (fontName.Length >= 7 && fontName.Substring(0, 7) == ResourceStrings.LookupString(-337300957) ? fontName.Substring(7) : fontName);

            EmbeddedBlob resource;
            // With no embedded resource under this name, the item goes straight to the default
            // face.
            if(!resourceMap_.TryGetValue(fontName, out resource))
            {
                registerUnmanagedFontFormat(subFnt);
                continue;
            }

            if(!registerManagedFont(fontformatID, fontName, resourceHashMap, resource, subFnt, out string managedErr, filetype))
            {
                // Only the first error message is kept.
                error = error == string.Empty ? managedErr : error;
                // For PDF, the label becomes the looked-up prefix plus the name and the key is
                // recomputed from it. The name is then cut down by trimFontName before the by-name
                // lookup.
                if(filetype == DrawingLoader.filetypes.pdf)
                {
                    subFnt.Label = ResourceStrings.LookupString(-337300957) + fontName;
                    fontformatID = BuildCacheKey(subFnt);
                    fontName = trimFontName(fontName);
                }

                if(!registerUnmanagedFont(fontformatID, fontName, subFnt, out string unmanagedErr, filetype))
                {
                    error = error == string.Empty ? unmanagedErr : error;
                    registerUnmanagedFontFormat(subFnt);
                }
            }
        }
    }

    private bool registerManagedFont(string fontformatID, string fontName, System.Collections.Generic.Dictionary<string, byte[]> resourceHashMap, EmbeddedBlob resource, PathText subFnt, out string error, DrawingLoader.filetypes filetype)
    {
        error = string.Empty;

        IBinaryReader cachedFnt;
        // A cached null fails at once without reloading; a cached face reads the item again,
        // forced when the item is Outlined or ForceReload is set.
        if(CandidateFaces.TryGetValue(fontformatID, out cachedFnt))
        {
            if(cachedFnt != null)
            {
                if(cachedFnt.TryRead(subFnt, subFnt.Outlined || ForceReload, out error))
                {
                    if(!LoadedFaces.ContainsKey(fontformatID))
                    {
                        LoadedFaces[fontformatID] = cachedFnt;
                        EmbedFlags[fontformatID] = subFnt.UsesCharIndices;
                    }

                    return true;
                }
            }
        }
        else
        {
            FontLoadFlags type = default(FontLoadFlags);
            System.Collections.Generic.IEnumerable<byte> md1 = resource.Data;

            byte[] md2;
            // If this request's data is byte-for-byte the plain request's data, Mirrored adds Bold
            // and Reversed adds Italic to the load flags; e.g. a Mirrored request sharing the
            // plain bytes loads with Bold.
            if(resourceHashMap.TryGetValue(fontName, out md2))
            {
                if(md1.SequenceEqual(md2))
                {
                    if(subFnt.Mirrored)
                        type |= FontLoadFlags.Bold;
                    if(subFnt.Reversed)
                        type |= FontLoadFlags.Italic;
                }
            }

            // PDF input applies the same flags whenever none were set above, even when the bytes
            // differ or there is no plain data.
            if((filetype == DrawingLoader.filetypes.pdf) && type == 0)
            {
                if(subFnt.Mirrored)
                    type |= FontLoadFlags.Bold;
                if(subFnt.Reversed)
                    type |= FontLoadFlags.Italic;
            }

            if(registerManagedFontFormat(subFnt, fontformatID, resource.Data, type, out error))
            {
                if(type != 0)
                    ModifiedNames.Add(fontformatID);

                return true;
            }
            else if(filetype != DrawingLoader.filetypes.pdf)
                CandidateFaces[fontformatID] = null;
        }

        return false;
    }

    private bool registerUnmanagedFont(string fontformatID, string fontName, PathText subFnt, out string error, DrawingLoader.filetypes filetype)
    {
        error = string.Empty;

        IBinaryReader cachedFnt;
        if (FallbackFaces.TryGetValue(fontformatID, out cachedFnt))
        {
            // By-name faces are read without character indices.
            subFnt.UsesCharIndices = false;
            if (cachedFnt != null)
            {
                if(cachedFnt.TryRead(subFnt, subFnt.Outlined || ForceReload, out error))
                {
                    if (!LoadedFaces.ContainsKey(fontformatID))
                    {
                        LoadedFaces[fontformatID] = cachedFnt;
                        EmbedFlags[fontformatID] = false;
                    }

                    return true;
                }
            }
        }
        else
        {
            if (registerFont(subFnt, fontformatID, fontName, subFnt.Mirrored, subFnt.Reversed))
                return true;
            else if(filetype != DrawingLoader.filetypes.pdf)
                FallbackFaces[fontformatID] = null;
        }

        return false;
    }

    private bool registerManagedFontFormat(PathText subFnt, string fontformatID, byte[] md, FontLoadFlags emFlag, out string error)
    {
        error = string.Empty;

        // The face is cached even if it then fails to read this item, so later requests reuse it.
        // FontException is logged and reported as failure; any other exception sets error, is
        // logged and is rethrown.
        try
        {
            var em = LoadFace(md, emFlag);
            if (em != null)
            {
                CandidateFaces[fontformatID] = em;
                if(em.TryRead(subFnt, subFnt.Outlined || ForceReload, out error))
                {
                    LoadedFaces[fontformatID] = em;
                    EmbedFlags[fontformatID] = subFnt.UsesCharIndices;

                    return true;
                }
            }
        }
        catch(FontException e)
        {
            logger(ResourceStrings.LookupString(-337300975) + e.ToString());
        }
        catch(Exception e)
        {
            error = e.Message;
            logger(ResourceStrings.LookupString(-337300975) + e.ToString());
            throw;
        }

        return false;
    }

    /// <summary>
    /// Clears UsesCharIndices, loads by name, and caches the face in FallbackFaces even if the read
    /// fails. Exceptions are logged and rethrown.
    /// </summary>
    private bool registerFont(PathText subFnt, string fontformatID, string registFontName, bool bold, bool italic)
    {
        try
        {
            subFnt.UsesCharIndices = false;

            var fb = LoadFaceByName(registFontName, bold, italic);
            if (fb != null)
            {
                FallbackFaces[fontformatID] = fb;
                string error;
                if (fb.TryRead(subFnt, subFnt.Outlined || ForceReload, out error))
                {
                    LoadedFaces[fontformatID] = fb;
                    EmbedFlags[fontformatID] = false;

                    return true;
                }
            }
        }
        catch (Exception e)
        {
            logger(ResourceStrings.LookupString(-337300883) + e.ToString());
            throw;
        }

        return false;
    }

    /// <summary>
    /// Used by SaveFontVariants: caches the face in both maps without reading any item and sets no
    /// EmbedFlags entry.
    /// </summary>
    private bool registerFont(string fontformatID, string registFontName, bool bold, bool italic)
    {
        try
        {
            var fb = LoadFaceByName(registFontName, bold, italic);
            if (fb != null)
            {
                FallbackFaces[fontformatID] = fb;
                LoadedFaces[fontformatID] = fb;

                return true;
            }
        }
        catch(Exception e)
        {
            logger(ResourceStrings.LookupString(-337300883) + e.ToString());
            throw;
        }

        return false;
    }

    private void registerUnmanagedFontFormat(PathText subFnt)
    {
        // The item is switched to the default face's label, so its key names that face.
        subFnt.Label = ResourceStrings.LookupString(-337300913);
        string fontformatID = BuildCacheKey(subFnt);

        // Removes control characters other than '\n', walking backwards so a removal does not
        // shift indices still to be visited; e.g. "a\tb\n" becomes "ab\n".
        for(int i = subFnt.Text.Length - 1; i > -1; i--)
        {
            if(char.IsControl(subFnt.Text[i]))
            {
                char c = subFnt.Text[i];
                if(!c.Equals('\n'))
                    subFnt.Text = subFnt.Text.Remove(i, 1);
            }
        }

        // An item left with no text loads nothing.
        if(subFnt.Text.Length <= 0)
            return;

        IBinaryReader cachedFnt;
        // Loads the default face only when the key has no non-null cached face; if that load
        // returns null, it logs and throws.
        if (!FallbackFaces.TryGetValue(fontformatID, out cachedFnt) || cachedFnt == null)
        {
            cachedFnt = LoadFaceByName(ResourceStrings.LookupString(-337300913), subFnt.Mirrored, subFnt.Reversed);
            if (cachedFnt != null)
            {
                LoadedFaces[fontformatID] = cachedFnt;
                FallbackFaces[fontformatID] = cachedFnt;
                EmbedFlags[fontformatID] = false;
            }
            else
            {
                logger(ResourceStrings.LookupString(-337300810));
                throw new Exception(ResourceStrings.LookupString(-337300810));
            }
            return;
        }
    }

    /// <summary>
    /// The key is the label, a separator, one of two markers for Reversed and one for Mirrored, so
    /// each style combination of a label is cached separately.
    /// </summary>
    public static string BuildCacheKey(PathText fnt)
    {
        return fnt.Label + ResourceStrings.LookupString(-337300863)
            + (fnt.Reversed ? ResourceStrings.LookupString(-337334861) : ResourceStrings.LookupString(-337334869))
            + (fnt.Mirrored ? ResourceStrings.LookupString(-337334861) : ResourceStrings.LookupString(-337334869));
    }

    /// <summary>
    /// Cuts the name at the first match of each of two looked-up markers, then keeps the text after
    /// the first character of a third marker's match. Last, it replaces five exact names with
    /// looked-up ones, two of them with the default face's name.
    /// </summary>
    private string trimFontName(string name)
    {
        int pos = name.IndexOf(ResourceStrings.LookupString(-337352864));
        if (0 <= pos)
            name = name.Substring(0, pos);

        pos = name.IndexOf(ResourceStrings.LookupString(-337329153));
        if (0 <= pos)
            name = name.Substring(0, pos);

        pos = name.IndexOf(ResourceStrings.LookupString(-337322199));
        if (0 <= pos)
            name = name.Substring(pos + 1, name.Length - pos - 1);

        if (name == ResourceStrings.LookupString(-337300743))
            name = ResourceStrings.LookupString(-337310431);
        else if (name == ResourceStrings.LookupString(-337300767))
            name = ResourceStrings.LookupString(-337310449);
        else if (name == ResourceStrings.LookupString(-337300781))
            name = ResourceStrings.LookupString(-337310342);
        else if (name == ResourceStrings.LookupString(-337310401))
            name = ResourceStrings.LookupString(-337300913);
        else if (name == ResourceStrings.LookupString(-337310419))
            name = ResourceStrings.LookupString(-337300913);

        return name;
    }
}
