/*
 * Reads XML documents from disk and turns them into result objects: a SectionState that carries
 * lists of ConnectionInfo or ModelEntry objects, or a NameValuePair whose Key holds a built string
 * and whose Value holds an error message. Each public entry point loads the file itself and stores
 * the root's namespace in KmlNamespace before calling any helper. The helpers then resolve element
 * names by combining that namespace, or the namespace of the root's first descendant, with names
 * looked up in ResourceStrings. ProcessBatch runs the link and target lookups for many headers in
 * parallel and gathers the results by key.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;

/// <summary>
/// Stateless apart from KmlNamespace; every method is static and reads that field, so it must be
/// set by the entry point that started the call.
/// </summary>
internal sealed class KmlLoader
{
    // Default namespace of the XML document
    [ThreadStatic]
    public static XNamespace KmlNamespace = string.Empty;

    // Get components
    public static SectionState ParseKmlFile(string FilePath)
    {
        XElement xml = null; // Initialize the variable before the try block
        // Comp is returned on every path. On failure only ErrorComponents is set and the lists
        // stay unassigned.
        SectionState Comp = new SectionState();

        try
        {
            // Load throws on a missing file or malformed XML; the catch below turns that into an
            // error message instead of propagating it.
            xml = XDocument.Load(FilePath).Root;

            if (xml == null)
            {
                Comp.ErrorComponents = ResourceStrings.LookupString(-337308659);
                return Comp;
            }

            // Default namespace of the XML document
            KmlNamespace = xml.Name.Namespace;

            // Using the 1st child to separate other element than schema one
            XNamespace FirstChildNs = xml.Descendants().First().Name.Namespace;

            // If the root has no descendants, the First() call above throws. If Components is
            // missing, GetAssemblies dereferences null and throws. Both cases end in the catch
            // below.
            XElement Components = xml.Element(KmlNamespace + ResourceStrings.LookupString(-337308568));

            // Assemblies are read with two namespaces: structural elements under KmlNamespace and
            // their value children under the first-descendant namespace.
            List<ConnectionInfo> assemblyList = GetAssemblies(Components, xml, FirstChildNs);
            Comp.ListAssemblyIfc = assemblyList;

            // Get all entries of the connected component
            List<ModelEntry> superMarkets = GetSupermarkets(Components, FirstChildNs);

            // Add them to the current baggage
            Comp.ListSuperMarkets = superMarkets;

            return Comp;
        }
        catch (Exception e)
        {
            // Any exception raised while reading assemblies or entries discards the partial
            // results and reports only the message.
            Comp.ErrorComponents = e.Message;
            return Comp;
        }
    }

    // Fill Assemblies
    private static List<ConnectionInfo> GetAssemblies(XElement Components, XElement ParentElement, XNamespace FirstChildNs)
    {
        List<ConnectionInfo> Assemblies = new List<ConnectionInfo>();

        // Only direct children of Components are taken; nested ones are not visited here.
        List<XElement> XAssemblies = Components.Elements(KmlNamespace + ResourceStrings.LookupString(-337310253)).ToList();

        // Namespace of the 1st child (must be iso schema namespace)
        XNamespace IsoNs = FirstChildNs;

        foreach (XElement XAssembly in XAssemblies)
        {
            // Each of these lookups may be null when the child is absent; the null-conditional
            // reads below then store null rather than failing.
            XElement XReference = XAssembly.Element(IsoNs + ResourceStrings.LookupString(-337308577));
            XElement XContract = XAssembly.Element(IsoNs + ResourceStrings.LookupString(-337308644));
            XElement locationBoundBox = XAssembly.Element(IsoNs + ResourceStrings.LookupString(-337337553));

            // Get the 4 coordinates of the bounding box if available in the xml, else null
            (double minX, double maxX, double minZ, double maxZ)? boundingBox = GetMinMaxCoordinatesBoundBox(IsoNs, locationBoundBox);

            // Get the file path of the thumbnail
            string filePath = GetImageSource(ParentElement, XAssembly, IsoNs);

            // A missing tag element leaves tag null.
            string tag = XAssembly.Element(KmlNamespace + ResourceStrings.LookupString(-337308589))?.Value;

            // Fill the list of tag to display
            List<string> listToDisplay = XAssembly.Elements(KmlNamespace + ResourceStrings.LookupString(-337308608)).
                                                   ToList().
                                                   Select(element => element.Element(KmlNamespace + ResourceStrings.LookupString(-337308182))?.Value).
                                                   ToList();

            // ConnectionInfo fields are reused as plain carriers: BaseUrl gets the reference text,
            // AccessToken the contract text, and RefreshToken the resolved image path.
            ConnectionInfo assemblyIfc = new ConnectionInfo
            {
                BaseUrl = XReference?.Value,
                AccessToken = XContract?.Value,
                RefreshToken = filePath
            };

            // The bounding box values stay null when the assembly has no box element, because
            // boundingBox is then null.
            assemblyIfc.Logger = new PropertyDraft2
            {
                Tag = tag,
                ListToDisplay = listToDisplay,
                MinX = boundingBox?.minX,
                MaxX = boundingBox?.maxX,
                MinZ = boundingBox?.minZ,
                MaxZ = boundingBox?.maxZ
            };

            Assemblies.Add(assemblyIfc);
        }

        return Assemblies;
    }

    /// <summary>
    /// Expects two child elements, each holding space-separated numbers, with min first and max
    /// second. For example, "1.5 4" gives min 1.5 and max 4.
    /// </summary>
    private static (double minX, double maxX, double minZ, double maxZ)? GetMinMaxCoordinatesBoundBox(XNamespace IsoNs, XElement locationBoundBox)
    {
        // A missing box is the only case reported as null; any other malformed box throws.
        if (locationBoundBox == null)
        {
            return null;
        }

        XElement RangeX = locationBoundBox.Element(IsoNs + ResourceStrings.LookupString(-337308504));
        XElement RangeZ = locationBoundBox.Element(IsoNs + ResourceStrings.LookupString(-337308518));

        // Invariant culture means "1.5" always parses with a dot separator. A missing range child
        // throws NullReferenceException, and a doubled space yields an empty piece that throws
        // FormatException.
        double[] RangeXMinX = RangeX.Value.Split(' ').Select(value => double.Parse(value, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
        double[] RangeZMinZ = RangeZ.Value.Split(' ').Select(value => double.Parse(value, System.Globalization.CultureInfo.InvariantCulture)).ToArray();

        // Values past the second are ignored; fewer than two throw IndexOutOfRangeException.
        return (RangeXMinX[0], RangeXMinX[1], RangeZMinZ[0], RangeZMinZ[1]);
    }

    // Fill model entries
    private static List<ModelEntry> GetSupermarkets(XElement Components, XNamespace FirstChildNs)
    {
        List<ModelEntry> superMarkets = new List<ModelEntry>();

        // Get all entries of the connected component
        List<XElement> XItems = Components.Elements(KmlNamespace + ResourceStrings.LookupString(-337308182)).ToList();

        // Namespace of the 1st child (must be iso schema namespace)
        XNamespace IsoNs = FirstChildNs;

        // Builds one ModelEntry per matching child of Components, with its nested sections.
        foreach (XElement XItem in XItems)
        {
            string name = XItem.Element(IsoNs + ResourceStrings.LookupString(-337308644))?.Value;

            XElement XSource = XItem.Element(IsoNs + ResourceStrings.LookupString(-337308540));
            // Keeps only the text after the last ':' or '/'. For example, "a:b/c" becomes "c". A
            // value ending in '/' yields an empty string.
            string source = XSource?.Value.Split(':', '/').Last();

            // The same looked-up kind is assigned to every entry.
            string kind = ResourceStrings.LookupString(-337308425);

            // Fill the sections of the entry
            List<PartSection> sections = new List<PartSection>();
            foreach (XElement XSection in XItem.Elements(KmlNamespace + ResourceStrings.LookupString(-337308455)))
            {
                string sectionName = XSection.Element(IsoNs + ResourceStrings.LookupString(-337308644))?.Value;
                // A missing or non-integer element leaves the output at 0, so the four counters
                // never fail the parse.
                int.TryParse(XSection.Element(KmlNamespace + ResourceStrings.LookupString(-337308470))?.Value, out int first);
                int.TryParse(XSection.Element(KmlNamespace + ResourceStrings.LookupString(-337307846))?.Value, out int second);
                int.TryParse(XSection.Element(KmlNamespace + ResourceStrings.LookupString(-337307861))?.Value, out int third);
                int.TryParse(XSection.Element(KmlNamespace + ResourceStrings.LookupString(-337307883))?.Value, out int fourth);
                // Unlike the integers, the value element is required: if it is missing,
                // double.Parse receives null and throws, and the whole file fails through the
                // caller's catch.
                double value = double.Parse(XSection.Element(KmlNamespace + ResourceStrings.LookupString(-337307904))?.Value, NumberFormats.Default);
                Vector2D position = ParsePoint(XSection.Element(KmlNamespace + ResourceStrings.LookupString(-337307793)));

                PartSection section = new PartSection
                {
                    Name = sectionName,
                    Value = value,
                    Second = second,
                    First = first,
                    PositionX = position.X,
                    PositionY = position.Y,
                    Third = third,
                    Fourth = fourth
                };
                sections.Add(section);
            }

            // Source is a fixed prefix followed by the extracted piece. One specific piece is
            // swapped for a replacement string; any other piece is used as is.
            ModelEntry superMarket = new ModelEntry
            {
                Name = name,
                Source = ResourceStrings.LookupString(-337307813) + (source == ResourceStrings.LookupString(-337307825) ? ResourceStrings.LookupString(-337307716) : source),
                Kind = kind,
                Sections = sections
            };

            superMarkets.Add(superMarket);
        }

        return superMarkets;
    }

    // Read a point written as "x y"
    private static Vector2D ParsePoint(XElement element)
    {
        // Splits "x y" on single spaces. For example, "3 4" gives X=3 and Y=4. A null element or
        // fewer than two numbers throws.
        double[] values = Array.ConvertAll(element.Value.Split(' '), value => double.Parse(value, NumberFormats.Default));
        return new Vector2D(values[0], values[1]);
    }

    // Get an entry either by link or by target name
    public static NameValuePair LookupEntry(string filePath, string key, bool byLink, bool byTarget)
    {
        // byLink takes precedence over byTarget; with neither flag set the result is null, not an
        // error entry.
        if (byLink)
        {
            return BuildLinkEntry(filePath, key);
        }

        if (!byTarget)
        {
            return null;
        }

        return FindTargetEntry(filePath, key);
    }

    // Get the entries of several files in parallel
    public static Dictionary<string, NameValuePair> ProcessBatch(List<ReportHeader> headers)
    {
        Dictionary<string, NameValuePair> results = new Dictionary<string, NameValuePair>();
        // Caps the work at 10 concurrent lookups, each of which loads its own file.
        ParallelOptions options = new ParallelOptions { MaxDegreeOfParallelism = 10 };

        Parallel.ForEach(headers, options, header =>
        {
            // The file work runs outside the lock; only the dictionary access is serialized.
            NameValuePair entry = LookupEntry(header.FilePath, header.Key, header.UseLink, header.UseTarget);
            // Dictionary is not built for concurrent writers, so every access to results goes
            // through this lock on the headers list.
            lock (headers)
            {
                // With duplicate keys, whichever lookup finishes first is kept; completion order
                // is not fixed, so which one wins can vary between runs. Null entries (both flags
                // false) are stored too.
                if (!results.ContainsKey(header.Key))
                {
                    results.Add(header.Key, entry);
                }
            }
        });

        return results;
    }

    // Get the value of an entry either by link or by target name
    public static string LookupValue(string filePath, string key, bool byLink, bool byTarget)
    {
        // Same dispatch as LookupEntry but only Key is returned. On failure Key is null and the
        // message in Value is dropped.
        if (byLink)
        {
            NameValuePair entry = BuildLinkEntry(filePath, key);
            if (entry == null)
            {
                return null;
            }

            return entry.Key;
        }

        if (!byTarget)
        {
            return null;
        }

        return FindTargetEntry(filePath, key)?.Key;
    }

    private static NameValuePair BuildLinkEntry(string filePath, string key)
    {
        // On success Key holds the built link. On failure Key stays null and Value holds the
        // message.
        NameValuePair result = new NameValuePair();
        XDocument document;

        try
        {
            document = XDocument.Load(filePath);
        }
        catch (Exception e)
        {
            // Only the load is guarded; exceptions thrown later in this method propagate to the
            // caller.
            result.Value = ResourceStrings.LookupString(-337307721) + e.Message;
            return result;
        }

        XElement root = document?.Root;
        if (root == null)
        {
            result.Value = ResourceStrings.LookupString(-337308659);
            return result;
        }

        // This also sets the namespace for any later call on the same thread.
        KmlNamespace = root.Name.Namespace;

        XElement container = root.Element(KmlNamespace + ResourceStrings.LookupString(-337307747));
        if (container == null)
        {
            result.Value = ResourceStrings.LookupString(-337307762);
            return result;
        }

        // BuildBaseUrl signals failure with a null Key, and its message is passed through
        // unchanged.
        NameValuePair link = BuildBaseUrl(root, container, filePath);
        if (link.Key == null)
        {
            result.Value = link.Value;
            return result;
        }

        XElement assembly = container.Element(KmlNamespace + ResourceStrings.LookupString(-337310253));
        if (assembly != null)
        {
            // Passed by ref so that the marker text appended to link.Key is visible here. Without
            // an assembly element the link is used without a marker.
            AppendMarker(assembly, ref link);
        }
        // The result is the base link, then the optional marker part, then a separator and the
        // caller's key. For example, base U with marker M and key K gives U + sep1 + M + sep2 + K.
        result.Key = link.Key + ResourceStrings.LookupString(-337307673) + key;
        return result;
    }

    private static NameValuePair FindTargetEntry(string filePath, string targetName)
    {
        NameValuePair result = new NameValuePair();
        XDocument document;

        try
        {
            document = XDocument.Load(filePath);
        }
        catch (Exception e)
        {
            result.Value = ResourceStrings.LookupString(-337307721) + e.Message;
            return result;
        }

        XElement root = document?.Root;
        if (root == null)
        {
            result.Value = ResourceStrings.LookupString(-337308659);
            return result;
        }

        KmlNamespace = root.Name.Namespace;

        // Using the 1st child to separate other element than schema one
        XNamespace contentNamespace = root.Descendants().First().Name.Namespace;

        // Components is required here; a missing one is reported through Value instead of
        // throwing.
        XElement Components = root.Element(KmlNamespace + ResourceStrings.LookupString(-337308568));
        if (Components == null)
        {
            result.Value = ResourceStrings.LookupString(-337307690);
            return result;
        }

        // Picks the first assembly whose name child equals targetName. If none matches, target is
        // null, GetImageSource returns null, and the not-found message is set.
        XElement target = Components.Elements(KmlNamespace + ResourceStrings.LookupString(-337310253)).ToList()
                                    .Find(element => element.Element(contentNamespace + ResourceStrings.LookupString(-337308644))?.Value == targetName);

        result.Key = GetImageSource(root, target, contentNamespace);
        if (string.IsNullOrEmpty(result.Key))
        {
            result.Value = ResourceStrings.LookupString(-337308108);
        }

        return result;
    }

    private static string GetImageSource(XElement ParentElement, XElement xAssembly, XNamespace isoNs)
    {
        // Null inputs give null, which callers treat as "no image found".
        if (ParentElement == null || xAssembly == null)
        {
            return null;
        }

        // Two ways to get the path: an explicit attribute used as a template, or a path assembled
        // from link elements elsewhere in the document.
        string filePath = xAssembly.Element(KmlNamespace + ResourceStrings.LookupString(-337308160))?.Attribute(ResourceStrings.LookupString(-337308046))?.Value;

        XElement XReference = xAssembly.Element(KmlNamespace + ResourceStrings.LookupString(-337308063));
        // reference may be null; string.Replace with a null replacement removes the placeholder
        // instead of inserting text.
        string reference = XReference?.Element(isoNs + ResourceStrings.LookupString(-337308644))?.Value;

        if (filePath != null)
        {
            // Two different placeholders are both replaced by the same reference.
            filePath = filePath.Replace(ResourceStrings.LookupString(-337308075), reference);
            filePath = filePath.Replace(ResourceStrings.LookupString(-337308085), reference);
        }
        else
        {
            // Searches the whole document, not just this assembly, for link elements in the value
            // namespace.
            List<XElement> links = ParentElement.Descendants(isoNs + ResourceStrings.LookupString(-337307975)).ToList();
            if (!links.Any())
            {
                return null;
            }

            // Takes the first link whose first attribute equals a fixed value, then the first
            // attribute of that link's first matching descendant, plus a separator and the
            // reference (or a default name). First throws if no link matches or it has no such
            // descendant.
            filePath = links.First(link => link.FirstAttribute.Value == ResourceStrings.LookupString(-337308202))
                            .Descendants(isoNs + ResourceStrings.LookupString(-337307991)).First().FirstAttribute.Value
                       + ResourceStrings.LookupString(-337307997) + (reference ?? ResourceStrings.LookupString(-337310572));
        }

        XElement XOverride = xAssembly.Element(KmlNamespace + ResourceStrings.LookupString(-337308015));
        string overrideName = XOverride?.Element(isoNs + ResourceStrings.LookupString(-337308644))?.Value;
        string overrideValue = XOverride?.Element(KmlNamespace + ResourceStrings.LookupString(-337308031))?.Value;

        // The override swaps a token, made by wrapping overrideName in two looked-up strings, for
        // overrideValue. A missing name child leaves only the wrappers in the token.
        if (XOverride != null)
        {
            filePath = filePath.Replace(ResourceStrings.LookupString(-337312236) + overrideName + ResourceStrings.LookupString(-337312244), overrideValue);
        }

        return filePath;
    }

    // Get the placemarks of the file
    public static SectionState ParseKmlPlacemarks(string FilePath)
    {
        XElement xml = null; // Initialize the variable before the try block
        SectionState Comp = new SectionState();

        try
        {
            xml = XDocument.Load(FilePath).Root;

            if (xml == null)
            {
                Comp.ErrorComponents = ResourceStrings.LookupString(-337308659);
                return Comp;
            }

            // Default namespace of the XML document
            KmlNamespace = xml.Name.Namespace;

            // This path builds placemarks from a container element instead of the Components
            // element used by ParseKmlFile.
            XElement container = xml.Element(KmlNamespace + ResourceStrings.LookupString(-337307747));
            // BuildBaseUrl runs only when the container exists, so link is null exactly when
            // container is null.
            NameValuePair link = container != null ? BuildBaseUrl(xml, container, FilePath) : null;

            // A missing container, a failed URL build and a blank URL all give the same error
            // message.
            if (container == null || string.IsNullOrWhiteSpace(link?.Key))
            {
                Comp.ErrorComponents = ResourceStrings.LookupString(-337307913);
                return Comp;
            }

            XElement XAssembly = container.Element(KmlNamespace + ResourceStrings.LookupString(-337310253));
            // A missing assembly element makes AppendMarker throw, and the catch below reports it.
            // Otherwise the marker is appended to link.Key and also returned for the placemark
            // labels.
            string marker = AppendMarker(XAssembly, ref link);

            XElement XPrimary = XAssembly?.Element(KmlNamespace + ResourceStrings.LookupString(-337307954));
            XElement XSecondary = XAssembly?.Element(KmlNamespace + ResourceStrings.LookupString(-337309395));
            // These document-level measurements are the fallback for every placemark that has none
            // of its own.
            Measurements bounds = GetMeasurements(XPrimary, XSecondary);

            List<ConnectionInfo> placemarks = CollectPlacemarks(XAssembly, link.Key, marker, bounds);
            Comp.ListAssemblyIfc = placemarks;

            return Comp;
        }
        catch (Exception e)
        {
            Comp.ErrorComponents = e.Message;
            return Comp;
        }
    }

    private static NameValuePair BuildBaseUrl(XElement root, XElement container, string filePath)
    {
        // This namespace comes from a fixed looked-up string, not from the document, so the
        // attribute below only matches that exact namespace.
        XNamespace linkNamespace = ResourceStrings.LookupString(-337309419);
        NameValuePair result = new NameValuePair();

        XElement XSource = container.Element(KmlNamespace + ResourceStrings.LookupString(-337309328))?.Element(KmlNamespace + ResourceStrings.LookupString(-337309338));
        // Both the source element and a file path are required; without either, Key stays null and
        // the caller sees failure.
        if (XSource == null || filePath == null)
        {
            result.Value = ResourceStrings.LookupString(-337309349);
            return result;
        }

        string url = XSource.Element(KmlNamespace + ResourceStrings.LookupString(-337309264))
                            ?.Element(KmlNamespace + ResourceStrings.LookupString(-337309274))
                            ?.Element(KmlNamespace + ResourceStrings.LookupString(-337307991))
                            ?.Element(KmlNamespace + ResourceStrings.LookupString(-337309287))
                            ?.Attribute(linkNamespace + ResourceStrings.LookupString(-337310559))?.Value;

        // When the document gives no URL, one is derived from the file path by swapping a single
        // substring.
        if (string.IsNullOrWhiteSpace(url))
        {
            url = filePath.Replace(ResourceStrings.LookupString(-337309306), ResourceStrings.LookupString(-337309338));
        }

        // Makes sure the URL can take query parameters. Unless it already ends with the looked-up
        // suffix, '?' is appended, or '&' if the last path segment already contains '?'. For
        // example, "h/p" becomes "h/p?" and "h/p?a=1" becomes "h/p?a=1&".
        if (!url.EndsWith(ResourceStrings.LookupString(-337309204)))
        {
            url += ((url.Split('/').LastOrDefault() ?? string.Empty).Contains('?') ? '&' : '?').ToString();
        }

        string prefix = url;
        string separator = ResourceStrings.LookupString(-337309212);
        // Takes the first tag under the source whose text starts with a fixed prefix. If there is
        // none, tag is null and concatenates as empty.
        string tag = XSource.Descendants(KmlNamespace + ResourceStrings.LookupString(-337308589))
                            .FirstOrDefault(element => element.Value.StartsWith(ResourceStrings.LookupString(-337308220)))?.Value;

        url = prefix + separator + tag;
        url += ResourceStrings.LookupString(-337309222);
        // A missing root attribute adds nothing after the final separator.
        url = url + ResourceStrings.LookupString(-337309652) + root.Attribute(ResourceStrings.LookupString(-337370999))?.Value;

        result.Key = url;
        return result;
    }

    private static string AppendMarker(XElement element, ref NameValuePair link)
    {
        // Both marker kinds are gathered from all descendants; element must not be null.
        List<XElement> XFirstMarkers = element.Descendants(KmlNamespace + ResourceStrings.LookupString(-337309668)).ToList();
        List<XElement> XSecondMarkers = element.Descendants(KmlNamespace + ResourceStrings.LookupString(-337309674)).ToList();

        // The first kind wins. The second kind is tried only when the first yields no usable
        // value, and each kind is appended with its own separator.
        if (XFirstMarkers.Any())
        {
            string marker = FindMarkerValue(XFirstMarkers);
            if (marker != null)
            {
                link.Key = link.Key + ResourceStrings.LookupString(-337309688) + marker;
                return marker;
            }
        }

        if (XSecondMarkers.Any())
        {
            string marker = FindMarkerValue(XSecondMarkers);
            if (marker != null)
            {
                link.Key = link.Key + ResourceStrings.LookupString(-337309572) + marker;
                return marker;
            }
        }

        // With no usable marker, link.Key is left unchanged and callers get null.
        return null;
    }

    // Check if the file holds entries to read
    public static bool IsValidDocument(string FilePath)
    {
        // Returns true only when the file loads, has a root and a Components element, and that
        // element has at least one child of the same name GetSupermarkets reads. Every failure,
        // including exceptions, gives false.
        try
        {
            XElement xml = XDocument.Load(FilePath).Root;

            if (xml == null)
            {
                return false;
            }

            // Default namespace of the XML document
            KmlNamespace = xml.Name.Namespace;

            XElement Components = xml.Element(KmlNamespace + ResourceStrings.LookupString(-337308568));
            if (Components == null)
            {
                return false;
            }

            if (Components.Elements(KmlNamespace + ResourceStrings.LookupString(-337308182)).Any())
            {
                return true;
            }
        }
        catch (Exception)
        {
            return false;
        }

        return false;
    }

    private static string FindMarkerValue(List<XElement> elements)
    {
        // An element equal to the exact looked-up value is preferred over any prefix match,
        // wherever it appears in the list.
        string value = elements.FirstOrDefault(element => element.Value == ResourceStrings.LookupString(-337308615))?.Value;

        if (value == null)
        {
            // Otherwise the first element whose text starts with the prefix is used; with none,
            // the result is null.
            XElement match = elements.FirstOrDefault(element => element.Value.StartsWith(ResourceStrings.LookupString(-337308631)));
            if (match == null)
            {
                return null;
            }

            value = match.Value;
        }

        return value;
    }

    private static List<ConnectionInfo> CollectPlacemarks(XElement element, string baseUrl, string marker, Measurements bounds)
    {
        // Starts from the direct children of the given element that have the assembly name.
        List<XElement> XChildren = element.Elements(KmlNamespace + ResourceStrings.LookupString(-337310253)).ToList();
        List<ConnectionInfo> placemarks = new List<ConnectionInfo>();

        // Visit receives the top-level children, a function returning each node's same-named
        // children, and an action that adds one placemark per visited node.
        TreeWalker.Visit<XElement>(
            XChildren,
            child => child.Elements(KmlNamespace + ResourceStrings.LookupString(-337310253)).ToList(),
            child => placemarks.Add(CreatePlacemark(child, baseUrl, marker, bounds)),
            true);

        // CreatePlacemark returns null when no measurements are found at any level; those entries
        // are dropped here.
        return placemarks.Where(placemark => placemark != null).ToList();
    }

    private static ConnectionInfo CreatePlacemark(XElement element, string baseUrl, string marker, Measurements fallback)
    {
        string name = element.Element(KmlNamespace + ResourceStrings.LookupString(-337339151))?.Value;
        string reference = element.Element(KmlNamespace + ResourceStrings.LookupString(-337308577))?.Value;

        // RefreshToken uses the same separator as BuildLinkEntry, so each placemark's link is the
        // base link plus its own name.
        ConnectionInfo placemark = new ConnectionInfo
        {
            BaseUrl = reference,
            AccessToken = name,
            RefreshToken = baseUrl + ResourceStrings.LookupString(-337307673) + name
        };

        // The primary element is searched among all descendants, but the secondary only among
        // direct children.
        XElement XPrimary = element.Descendants(KmlNamespace + ResourceStrings.LookupString(-337307954)).FirstOrDefault();
        XElement XSecondary = element.Element(KmlNamespace + ResourceStrings.LookupString(-337309395));
        // Own measurements take precedence; the document-level ones are used only when the
        // placemark yields none.
        Measurements measurements = GetMeasurements(XPrimary, XSecondary) ?? fallback;

        if (measurements == null)
        {
            return null;
        }

        // A missing or unparsable rotation leaves 0.
        double.TryParse(element.Element(KmlNamespace + ResourceStrings.LookupString(-337309584))?.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out double rotation);

        CadViewState view = new CadViewState
        {
            Label = marker,
            Width = measurements.GetWidth(),
            Height = measurements.GetHeight(),
            Depth = measurements.GetDepth(),
            Scale = measurements.GetScale(),
            Rotation = rotation
        };

        XElement XBounds = element.Element(KmlNamespace + ResourceStrings.LookupString(-337337553));
        // If the bounds element exists, all four attributes are required; a missing one throws and
        // fails the whole file through ParseKmlPlacemarks' catch.
        if (XBounds != null)
        {
            view.BoundX1 = double.Parse(XBounds.Attribute(ResourceStrings.LookupString(-337309606))?.Value, NumberFormats.Default);
            view.BoundY1 = double.Parse(XBounds.Attribute(ResourceStrings.LookupString(-337309619))?.Value, NumberFormats.Default);
            view.BoundX2 = double.Parse(XBounds.Attribute(ResourceStrings.LookupString(-337309632))?.Value, NumberFormats.Default);
            view.BoundY2 = double.Parse(XBounds.Attribute(ResourceStrings.LookupString(-337309509))?.Value, NumberFormats.Default);
        }

        placemark.Options = view;
        return placemark;
    }

    private static Measurements ReadMeasurements(XContainer container)
    {
        if (container == null)
        {
            return null;
        }

        // The culture name is looked up. Passing false ignores the machine user's overrides, so
        // decimal separators stay those of the culture itself.
        CultureInfo culture = new CultureInfo(ResourceStrings.LookupString(-337329421), false);

        XElement XWidth = container.Element(KmlNamespace + ResourceStrings.LookupString(-337309522));
        XElement XHeight = container.Element(KmlNamespace + ResourceStrings.LookupString(-337309545));
        XElement XScale = container.Element(KmlNamespace + ResourceStrings.LookupString(-337309448));
        XElement XDepth = container.Element(KmlNamespace + ResourceStrings.LookupString(-337309471));

        // All four values are required; if any is absent the result is null, and no partial
        // measurements are returned.
        if (XHeight == null || XWidth == null || XScale == null || XDepth == null)
        {
            return null;
        }

        Measurements measurements = new Measurements();
        // NumberStyles.Any also accepts thousands separators, currency symbols and signs in the
        // culture's format.
        measurements.SetWidth(double.Parse(XWidth.Value, NumberStyles.Any, culture));
        measurements.SetHeight(double.Parse(XHeight.Value, NumberStyles.Any, culture));
        measurements.SetScale(double.Parse(XScale.Value, NumberStyles.Any, culture));
        measurements.SetDepth(double.Parse(XDepth.Value, NumberStyles.Any, culture));
        return measurements;
    }

    private static Measurements ReadBounds(XElement element)
    {
        if (element == null)
        {
            return null;
        }

        // Missing or bad attributes become 0, so a bounds element never fails to parse here.
        double.TryParse(element.Attribute(ResourceStrings.LookupString(-337309606))?.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out double x1);
        double.TryParse(element.Attribute(ResourceStrings.LookupString(-337309619))?.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out double y1);
        double.TryParse(element.Attribute(ResourceStrings.LookupString(-337309632))?.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out double x2);
        double.TryParse(element.Attribute(ResourceStrings.LookupString(-337309509))?.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out double y2);

        Measurements measurements = new Measurements();
        // The corners are sorted into the four slots: Width takes min x, Height max x, Depth max y
        // and Scale min y. For example, x1=5, x2=2, y1=1, y2=7 gives 2, 5, 7 and 1.
        measurements.SetWidth(Math.Min(x1, x2));
        measurements.SetHeight(Math.Max(x1, x2));
        measurements.SetDepth(Math.Max(y1, y2));
        measurements.SetScale(Math.Min(y1, y2));
        return measurements;
    }

    private static Measurements GetMeasurements(XElement primary, XElement secondary)
    {
        // When the primary element exists it is the only source, even if ReadMeasurements returns
        // null for missing fields; the secondary is consulted only when the primary is absent.
        if (primary != null)
        {
            return ReadMeasurements(primary);
        }

        if (secondary == null)
        {
            return null;
        }

        return ReadBounds(secondary);
    }
}
