/*
 * Turns an XML tree into a drawing document's entity and layer lists. Each layer element becomes a
 * Layer numbered in document order, and every descendant of it is parsed as a form element tagged
 * with that layer's index. Other top-level elements are parsed directly, with their layer index
 * taken from an attribute. The path overload loads the file, and if that throws an XmlException it
 * cleans the raw text and parses it again before delegating to the element overload.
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
    /// Parses each element that passes the name filter, tagging it with layer index num; elements
    /// for which ParseElement returns null are dropped, so the result can be shorter than the
    /// input.
    /// </summary>
    private static List<FormElement> ReadElements(List<XElement> list, int num, Func<string, bool> isValidCallback)
    {
        List<FormElement> list2 = new List<FormElement>();
        foreach (XElement xelement in list)
        {
            // A null callback accepts every element; otherwise the element's local name, without
            // namespace, is tested.
            if (isValidCallback != null && !isValidCallback(xelement.Name.LocalName))
            {
                continue;
            }
            FormElement formElement = FormElement.ParseElement(xelement, num);
            if (formElement != null)
            {
                list2.Add(formElement);
            }
        }
        return list2;
    }

    /// <summary>
    /// When xel is non-null, document must already reference an object, because its Entities and
    /// Layers are assigned rather than created here.
    /// </summary>
    internal static void ReadComments(XElement xel, ref DrawingLoader.DrawingDocument document, out DrawingLoader.filetypes filetype, Dictionary<string, string[]> group, Func<string, bool> validate)
    {
        List<FormElement> list = new List<FormElement>();
        List<DrawingLoader.Layer> list2 = new List<DrawingLoader.Layer>();
        // Set before the null check so the out parameter is assigned on every path, including the
        // early return.
        filetype = DrawingLoader.filetypes.unknown;
        if (xel == null)
        {
            document = null;
            return;
        }
        if (xel.Attribute(ResourceStrings.LookupString(-337310244)) != null)
        {
            // Enum.Parse throws ArgumentException when the attribute text matches no filetypes
            // member.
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
                // Index equals the count of layers read so far, so the third layer element gets
                // index 2. A missing name or state attribute throws on .Value, and bool.Parse
                // throws on anything but true/false in any case.
                DrawingLoader.Layer layer = new DrawingLoader.Layer
                {
                    Index = list2.Count,
                    Name = element.Attribute(ResourceStrings.LookupString(-337370042)).Value,
                    IsOn = bool.Parse(element.Attribute(ResourceStrings.LookupString(-337310265)).Value)
                };
                list2.Add(layer);
                // Descendants walks every depth, not only direct children. The validate filter is
                // applied to these descendants, but layer elements themselves bypass it.
                List<XElement> list3 = element.Descendants().ToList<XElement>();
                list.AddRange(BoxCommentXmlReader.ReadElements(list3, layer.Index, validate));
                continue;
            }
            if (validate == null || validate(element.Name.LocalName))
            {
                XAttribute xattribute = element.Attribute(ResourceStrings.LookupString(-337310663));
                // A missing attribute puts the element on layer 0; non-numeric text makes
                // int.Parse throw.
                int num = (xattribute == null) ? 0 : int.Parse(xattribute.Value);
                FormElement formElement = FormElement.ParseElement(element, num);
                if (formElement != null)
                {
                    list.Add(formElement);
                }
            }
        }
        // Both lists replace whatever the document held before.
        document.Entities = list;
        document.Layers = list2;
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
            // Fallback: the raw text is read again so it can be repaired textually.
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
            // num marks where the next verbatim copy starts, and num2 is the next opening marker
            // at or after it.
            int num = 0;
            int num2 = text.IndexOf(ResourceStrings.LookupString(-337310596), num, StringComparison.Ordinal);
            while (num2 != -1)
            {
                // Text up to and including the opening marker is copied unchanged; num3 is where
                // the marked span begins.
                int num3 = num2 + ResourceStrings.LookupString(-337310596).Length;
                stringBuilder.Append(text, num, num3 - num);
                // If no closing marker follows, IndexOf returns -1 and the Substring length
                // becomes negative, which throws ArgumentOutOfRangeException.
                int num4 = text.IndexOf(ResourceStrings.LookupString(-337310608), num3, StringComparison.Ordinal);
                string replacement = text.Substring(num3, num4 - num3).Replace(ResourceStrings.LookupString(-337301753), string.Empty);
                replacement = replacement.Replace(ResourceStrings.LookupString(-337320144), string.Empty);
                replacement = replacement.Replace(ResourceStrings.LookupString(-337310613), string.Empty);
                stringBuilder.Append(replacement);
                // Restarting at num4 copies the closing marker verbatim on the next append.
                // Example: with markers X and Y, "aXbcYd" appends "aX", then the cleaned "bc",
                // then "Yd".
                num = num4;
                num2 = text.IndexOf(ResourceStrings.LookupString(-337310596), num, StringComparison.Ordinal);
            }
            stringBuilder.Append(text, num, text.Length - num);
            // A second XmlException here is not caught and reaches the caller.
            element = XElement.Parse(stringBuilder.ToString());
        }
        // A null validator means every element is accepted.
        BoxCommentXmlReader.ReadComments(element, ref document, out filetype, group, null);
    }
}
