/*
 * Turns XML catalog text into pages and property objects. The string overload parses the text,
 * repairs it once if parsing fails, and then passes the root to the element overload. That
 * overload reads the file type, turns each pagegroup child into a numbered page, and converts
 * elements through XmlElementBase2.FromXml into one flat property list. ToList does that
 * conversion for a list of elements, filtering them by local name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

sealed class XmlDocumentLoader
{
    /// <summary>
    /// A null keyChecker keeps every element; elements for which FromXml returns null are dropped.
    /// </summary>
    static List<XmlElementBase2> ToList(List<XElement> elementList, int pageIndex, Func<string, bool> keyChecker)
    {
        XElement element;
        var lst = new List<XmlElementBase2>();

        foreach (var curElement in elementList)
        {
            if (keyChecker != null && !keyChecker(curElement.Name.LocalName))
                continue;

            element = curElement;

            XmlElementBase2 option = XmlElementBase2.FromXml(element, pageIndex);
            if (option != null)
                lst.Add(option);
        }

        return lst;
    }

    internal static void ReadXml(XElement root, ref FileCatalog.CatalogState result, out FileCatalog.filetypes fileType,
        Dictionary<string, string[]> localizeMap, Func<string, bool> nameChecker)
    {
        XElement element;
        var propertiesList = new List<XmlElementBase2>();
        var pages = new List<FileCatalog.CatalogEntry>();
        fileType = FileCatalog.filetypes.unknown;

        // With no root, result becomes null and fileType stays unknown.
        if (root == null)
        {
            result = null;
            return;
        }

        // Enum.Parse throws when the type value names no member.
        if (root.Attribute("type") != null)
            fileType = (FileCatalog.filetypes)Enum.Parse(typeof(FileCatalog.filetypes), root.Attribute("type").Value);

        foreach (XElement curSubElement in root.Elements())
        {
            if (curSubElement.NodeType != XmlNodeType.Element)
                continue;

            if (curSubElement.Name == "pagegroup")
            {
                // Ids follow insertion order, so the first page is 0 and the next is 1. A missing
                // title or isList attribute throws, and so does an isList value other than true or
                // false.
                var currentPage = new FileCatalog.CatalogEntry
                {
                    Id = pages.Count,
                    Title = curSubElement.Attribute("title").Value,
                    IsOptionsList = bool.Parse(curSubElement.Attribute("isList").Value)
                };
                pages.Add(currentPage);

                // Descendants reaches every depth, so all nested elements become properties tagged
                // with this page's id.
                var children = curSubElement.Descendants().ToList();

                //Finding all properties
                propertiesList.AddRange(ToList(children, currentPage.Id, nameChecker));
                continue;
            }

            element = curSubElement;

            if (nameChecker != null && !nameChecker(element.Name.LocalName))
                continue;

            // An absent groupcount gives 0, which FromXml receives in the same slot the page id
            // takes for pagegroup children.
            var groupCount = element.Attribute("groupcount") == null ? 0 : int.Parse(element.Attribute("groupcount").Value);

            var property = XmlElementBase2.FromXml(element, groupCount);
            if (property != null)
                propertiesList.Add(property);
        }

        result.Properties = propertiesList;
        result.Pages = pages;
    }

    internal static void ReadXml(string contents, ref FileCatalog.CatalogState result, out FileCatalog.filetypes fileType,
        Dictionary<string, string[]> localizeMap)
    {
        XElement root;

        try
        {
            root = DocumentLoader.LoadXElement(contents);
        }
        catch (XmlException exception)
        {
            // On a parse failure the text is read again through ReadText, then repaired according
            // to the exception's message text: stray '' pairs or all ampersands are removed.
            contents = DocumentLoader.ReadText(contents);

            if (exception.Message.Contains("Non-whitespace characters cannot appear at the top level of an XML document"))
            {
                contents = contents.Replace("''", string.Empty);
            }

            if (exception.Message.Contains("An error occurred while parsing EntityName"))
            {
                contents = contents.Replace("&", string.Empty);
            }

            var regForLocalize = new System.Text.StringBuilder();
            var startIndex = 0;
            var tagA = "<localize>";
            var tagB = "</localize>";
            // Each localize span is copied with its ampersands and semicolons removed, so
            // "a&amp;b" becomes "aampb". startIndex moves to the closing tag, so that tag is
            // copied with the next chunk. A missing closing tag makes IndexOf return -1, and
            // Substring then throws.
            var indexTagA = contents.IndexOf(tagA, startIndex, System.StringComparison.Ordinal);
            while (indexTagA != -1)
            {
                var indexAftertagA = indexTagA + tagA.Length;
                regForLocalize.Append(contents, startIndex, indexAftertagA - startIndex);
                var indexBeforeTagB = contents.IndexOf(tagB, indexAftertagA, System.StringComparison.Ordinal);
                var content = contents.Substring(indexAftertagA, indexBeforeTagB - indexAftertagA).Replace("&", string.Empty);
                content = content.Replace(";", string.Empty);
                content = content.Replace("&", string.Empty);
                regForLocalize.Append(content);
                startIndex = indexBeforeTagB;
                indexTagA = contents.IndexOf(tagA, startIndex, System.StringComparison.Ordinal);
            }
            regForLocalize.Append(contents, startIndex, contents.Length - startIndex);

            // If this second parse fails, the exception is not caught and goes to the caller.
            root = XElement.Parse(regForLocalize.ToString());
        }
        // Passing no name checker keeps every element.
        ReadXml(root, ref result, out fileType, localizeMap, null);
    }
}
