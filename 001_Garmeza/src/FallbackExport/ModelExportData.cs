/*
 * Loads part elements from an XML file and keeps those whose code attribute starts with the
 * language. It then narrows them to codes with a fixed prefix and indexes them by code.
 * FormatEntry picks the part for an entity whose parenthesized argument count matches the index.
 * It writes the part's recognised child elements into one formatted string. The constructor is
 * private, so construction goes through Load.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Linq;
using System.Linq;

internal sealed class PropertyXmlFile
{
    /// <summary>
    /// Keyed by the part's code attribute. A later element with the same code replaces the earlier
    /// one.
    /// </summary>
    private readonly Dictionary<string, XElement> _partsByCode;

    private PropertyXmlFile(
        string path,
        string language)
    {
        _partsByCode =
            new();

        // A missing root or container element yields an empty sequence, which leaves the map
        // empty.
        var parts =
            XDocument
                .Load(path)
                .Root?
                .Element(
                    ResourceStrings.LookupString(-337296082))?
                .Elements(
                    ResourceStrings.LookupString(-337296100)) ??
            Enumerable.Empty<XElement>();

        parts =
            parts.Where(
                candidate =>
                {
                    var candidateCode =
                        (string?)
                        candidate.Attribute(
                            ResourceStrings.LookupString(-337370042));

                    // Elements with no code attribute are dropped.
                    return
                        candidateCode != null &&
                        candidateCode.StartsWith(
                            language);
                });

        foreach (var rawEntry in parts)
        {
            var code =
                (string?)
                rawEntry.Attribute(
                    ResourceStrings.LookupString(-337370042));

            if (
                string.IsNullOrEmpty(
                    code) !=
                true &&
                code.StartsWith(
                    ResourceStrings.LookupString(
                        -337296111)))
            {
                _partsByCode[code] =
                    rawEntry;
            }
        }
    }

    public static PropertyXmlFile?
    Load(
        string? path,
        string language)
    {
        // An empty path, a missing file or an empty language gives null instead of an object.
        if (
            string.IsNullOrEmpty(
                path) ||
            File.Exists(
                path) !=
            true)
        {
            return null;
        }

        if (
            string.IsNullOrEmpty(
                language))
        {
            return null;
        }

        return new(
            path,
            language);
    }

    public string?
    FormatEntry(
        string entityName,
        int index)
    {
        // An empty map returns null before any search.
        if (
            _partsByCode == null ||
            _partsByCode.Count == 0)
        {
            return null;
        }

        // The first part found is used: its key must contain the prefix followed by the entity
        // name, and its argument count must equal index.
        var resolvedPart =
            _partsByCode
                .Where(
                    entry =>
                        entry.Key.Contains(
                            ResourceStrings.LookupString(
                                -337364304) +
                            entityName) &&
                        GetIndexFromCode(
                            entry.Key) ==
                        index)
                .Select(
                    entry =>
                        entry.Value)
                .FirstOrDefault();

        if (resolvedPart == null)
        {
            return null;
        }

        var builder =
            new StringBuilder();

        foreach (var property in
            resolvedPart.Elements())
        {
            var propertyName =
                property.Name.LocalName;

            // Inner nodes are serialized without formatting, so nested markup is kept as text.
            var text =
                string.Concat(
                    property.Nodes()
                        .Select(
                            node =>
                                node
                                    .ToString(
                                        SaveOptions.DisableFormatting)));

            // Two element names take the block format, a third takes the joined-list format, and
            // any other child is skipped.
            if (
                propertyName != ResourceStrings.LookupString(
                    -337296118) &&
                propertyName != ResourceStrings.LookupString(
                    -337296008))
            {
                if (
                    propertyName != ResourceStrings.LookupString(
                        -337296018))
                {
                    continue;
                }
                // A missing attribute gives null, which the format call writes as empty text.
                var attr =
                    property.Attribute(
                        ResourceStrings.LookupString(-337370042))?.Value;
                // Lines are trimmed and blank ones are dropped before joining. For example, "a\n
                // b \n\n" gives the items a and b.
                var values =
                    string
                        .Join(
                            ResourceStrings.LookupString(
                                -337367599),
                            text
                                .Split(
                                    '\n')
                                .Select(
                                    item =>
                                        item.Trim())
                                .Where(
                                    item =>
                                        item.Length >
                                        0));

                builder
                    .AppendFormat(
                        ResourceStrings.LookupString(-337295968),
                        ResourceStrings.LookupString(-337296045),
                        attr,
                        values);
                continue;
            }

            builder
                .AppendFormat(
                    ResourceStrings.LookupString(-337296030),
                    ResourceStrings.LookupString(-337296045),
                    propertyName);
            // Here blank inner lines are kept. Only the text as a whole is trimmed before
            // splitting, and then each line is trimmed.
            foreach (var line in
                text.Trim()
                    .Split('\n'))
            {
                builder
                    .AppendFormat(
                        ResourceStrings.LookupString(-337296057),
                        ResourceStrings.LookupString(-337296045),
                        line.Trim());
            }
            builder
                .AppendFormat(
                    ResourceStrings.LookupString(-337295946),
                    ResourceStrings.LookupString(-337296045),
                    propertyName);
        }

        return
            builder
                .ToString();
    }

    /// <summary>
    /// Counts the comma-separated arguments between the first '(' and the last ')'. For example,
    /// "f(a, b)" gives 2, and "f()" or a code without parentheses gives 0.
    /// </summary>
    private static int GetIndexFromCode(
        string code)
    {
        var start =
            code.IndexOf('(');
        var end =
            code.LastIndexOf(')');
        if (start < 0 || end < start)
        {
            return 0;
        }

        var args =
            code.Substring(
                start + 1,
                end - start - 1);
        if (string.IsNullOrWhiteSpace(
            args))
        {
            return 0;
        }

        // Commas are counted as separators only, so "f(a,)" still counts 2.
        return
            args.Split(',')
                .Length;
    }
}
