/*
 * Loads a drawing document from XML, repairing the raw text once if the first parse fails, and
 * fills the document's entity and layer lists. The path overload loads or repairs the text, then
 * hands the root element to the element overload. That overload reads an optional file-type
 * attribute and walks the root's child elements. Layer elements become numbered layers whose
 * descendants are parsed as entities tagged with that layer's index; other accepted children are
 * parsed with an order value read from an attribute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;

internal sealed class BoxCommentXmlReader
{
    /// <summary>
    /// Parses each element whose local name passes the callback, passing layerIndex to
    /// FormElement.ParseElement, and returns only the non-null results in input order.
    /// </summary>
    private static List<FormElement> ReadElements(List<XElement> elements, int layerIndex, Func<string, bool> isValidCallback)
    {
        List<FormElement> formElements = new List<FormElement>();
        foreach (XElement xelement in elements)
        {
            // A null callback accepts every element.
            if (isValidCallback != null && !isValidCallback(xelement.Name.LocalName))
            {
                continue;
            }
            FormElement formElement = FormElement.ParseElement(xelement, layerIndex);
            if (formElement != null)
            {
                formElements.Add(formElement);
            }
        }
        return formElements;
    }

    /// <summary>
    /// Rebuilds document.Entities and document.Layers from the children of xel; validate filters
    /// non-layer children and the descendants of layers by local name, and null accepts all.
    /// </summary>
    internal static void ReadComments(XElement xel, ref DrawingLoader.DrawingDocument document, out DrawingLoader.filetypes filetype, Dictionary<string, string[]> group, Func<string, bool> validate)
    {
        List<FormElement> entities = new List<FormElement>();
        List<DrawingLoader.Layer> layers = new List<DrawingLoader.Layer>();
        filetype = DrawingLoader.filetypes.unknown;
        // With no root, the document reference is cleared and filetype stays unknown.
        if (xel == null)
        {
            document = null;
            return;
        }
        if (xel.Attribute(ResourceStrings.LookupString(-337310244)) != null)
        {
            // Enum.Parse throws if the attribute value is not a member name of filetypes.
            filetype = (DrawingLoader.filetypes)Enum.Parse(typeof(DrawingLoader.filetypes), xel.Attribute(ResourceStrings.LookupString(-337310244)).Value);
        }
        foreach (XElement element in xel.Elements())
        {
            if (element.NodeType != XmlNodeType.Element)
            {
                continue;
            }
            if (element.Name == ResourceStrings.LookupString(-337310253))
            {
                // Layers are indexed by arrival order from 0, so the third layer element gets
                // Index 2; bool.Parse throws unless the value is "true" or "false", ignoring case.
                DrawingLoader.Layer layer = new DrawingLoader.Layer
                {
                    Index = layers.Count,
                    Name = element.Attribute(ResourceStrings.LookupString(-337370042)).Value,
                    IsOn = bool.Parse(element.Attribute(ResourceStrings.LookupString(-337310265)).Value)
                };
                layers.Add(layer);
                // Descendants reaches every depth, so nested elements are flattened into the
                // layer's entity list.
                List<XElement> descendants = element.Descendants().ToList<XElement>();
                entities.AddRange(BoxCommentXmlReader.ReadElements(descendants, layer.Index, validate));
                continue;
            }
            if (validate == null || validate(element.Name.LocalName))
            {
                XAttribute xattribute = element.Attribute(ResourceStrings.LookupString(-337310663));
                // A missing order attribute means 0; a non-numeric value makes int.Parse throw.
                int order = (xattribute == null) ? 0 : int.Parse(xattribute.Value);
                FormElement formElement = FormElement.ParseElement(element, order);
                if (formElement != null)
                {
                    entities.Add(formElement);
                }
            }
        }
        // Both lists replace what the document held before rather than adding to it.
        document.Entities = entities;
        document.Layers = layers;
    }

    internal static void ReadComments(string path, ref DrawingLoader.DrawingDocument document, out DrawingLoader.filetypes filetype, Dictionary<string, string[]> group)
    {
        XElement element = null;
        try
        {
            element = DocumentLoader.LoadXElement(path);
        }
        catch (XmlException ex)
        {
            // Recovery path: the raw text is read again and cleaned before a second parse.
            string text = DocumentLoader.ReadAllText(path);
            if (ex.Message.Contains(ResourceStrings.LookupString(-337310675)))
            {
                text = text.Replace(ResourceStrings.LookupString(-337310688), string.Empty);
            }
            if (ex.Message.Contains(ResourceStrings.LookupString(-337310700)))
            {
                text = text.Replace(ResourceStrings.LookupString(-337310705), string.Empty);
            }
            StringBuilder stringBuilder = new StringBuilder();
            int copyFrom = 0;
            // For each start marker, text up to and including the marker is copied unchanged and
            // only the span before the next end marker is stripped. Example: a 5-character marker
            // at index 10 gives valueStart 15; with the end marker at 40, characters 15–39 are
            // cleaned and copyFrom becomes 40, so the end marker is copied on the next append.
            int markerIndex = text.IndexOf(ResourceStrings.LookupString(-337310596), copyFrom, StringComparison.Ordinal);
            while (markerIndex != -1)
            {
                int valueStart = markerIndex + ResourceStrings.LookupString(-337310596).Length;
                stringBuilder.Append(text, copyFrom, valueStart - copyFrom);
                // If no end marker follows, valueEnd is -1 and Substring throws
                // ArgumentOutOfRangeException.
                int valueEnd = text.IndexOf(ResourceStrings.LookupString(-337310608), valueStart, StringComparison.Ordinal);
                string replacement = text.Substring(valueStart, valueEnd - valueStart).Replace(ResourceStrings.LookupString(-337301753), string.Empty);
                replacement = replacement.Replace(ResourceStrings.LookupString(-337320144), string.Empty);
                replacement = replacement.Replace(ResourceStrings.LookupString(-337310613), string.Empty);
                stringBuilder.Append(replacement);
                copyFrom = valueEnd;
                markerIndex = text.IndexOf(ResourceStrings.LookupString(-337310596), copyFrom, StringComparison.Ordinal);
            }
            stringBuilder.Append(text, copyFrom, text.Length - copyFrom);
            // An XmlException from this second parse is not caught and reaches the caller.
            element = XElement.Parse(stringBuilder.ToString());
        }
        BoxCommentXmlReader.ReadComments(element, ref document, out filetype, group, null);
    }
}
