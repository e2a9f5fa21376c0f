/*
 * Saves and restores upload settings as an XML fragment. BuildSettingsXml puts an optional
 * external id in front of a root element filled by the Write helpers. For a BasePointSelector
 * document, it also adds two child elements that hold the matched base point and the model.
 * LoadFromXml lets the base class load first, finds where the root element starts in the text, and
 * parses from there. It then reads those children back into three strings that the getters expose,
 * and GetDefaultSuffix returns one of them.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Tekla.Structures.Model;

internal sealed class
XmlPropertySerializer : UploadSettings
{
    /// <summary>
    /// These three values are null until LoadFromXml finds the root, and only LoadFromXml sets
    /// them, through the private setters.
    /// </summary>
    private string rootNameValue;
    private string sourceIdValue;
    private string elementNameValue;
    
    public string GetRootName()
    {
        return rootNameValue;
    }

    private void SetRootName(string value)
    {
        rootNameValue = value;
    }

    public string GetSourceId()
    {
        return sourceIdValue;
    }

    private void SetSourceId(string value)
    {
        sourceIdValue = value;
    }

    public string GetElementName()
    {
        return elementNameValue;
    }

    private void SetElementName(string value)
    {
        elementNameValue = value;
    }

    /// <summary>
    /// Both outputs are empty when the document or the element is missing, and null when the
    /// element exists but lacks that attribute.
    /// </summary>
    private static void ReadBasePointAttributes(XDocument document, out string myrGuid, out string defaultPopupValue)
    {
        myrGuid = string.Empty;
        defaultPopupValue = string.Empty;
        if (document != null)
        {
            XElement? popupContainerElement = document.Descendants(ResourceStrings.LookupString(-337300161)).FirstOrDefault();
            if (popupContainerElement != null)
            {
                myrGuid = popupContainerElement.Attribute(ResourceStrings.LookupString(-337370042))?.Value;
                defaultPopupValue = popupContainerElement.Attribute(ResourceStrings.LookupString(-337331104))?.Value;
            }
        }
    }

    public override string GetDefaultSuffix()
    {
        return GetRootName();
    }

    protected override string ExportABXElementName
    {
        get { return ResourceStrings.LookupString(-337300177); }
    }

    public override string BuildSettingsXml(string primitiveMyString, ComponentInfo primitiveMyName, PluginDocument latestDataRowObject)
    {       
        string content = string.Empty;
        // The external id goes in front of the XML only when it is non-empty and differs from the
        // text of Guid.Empty, so LoadFromXml must skip that prefix.
        if (!string.IsNullOrEmpty(primitiveMyName?.GetExternalId()))
        {
            if (primitiveMyName?.GetExternalId() != Guid.Empty.ToString())
                content += primitiveMyName.GetExternalId();
        }

        string rootName = ExportABXElementName;
        XElement rootElement = new XElement(rootName);
        
        WriteHeaderElement(rootElement, primitiveMyString);
        WriteDisciplineAttributes(rootElement);
        WriteSettingElements(rootElement);
        WriteSelectedItemElements(rootElement);

        // Documents of other types get the root element with no extra children.
        if (latestDataRowObject is not BasePointSelector typedValue)
        {
            content += rootElement.ToString();
            return content;
        }

        var popupContainerElement = new XElement(ResourceStrings.LookupString(-337300161));
        // If no base point matched, the value is null and SetAttributeValue leaves both attributes
        // off.
        popupContainerElement.SetAttributeValue(ResourceStrings.LookupString(-337370042), typedValue.MatchedBasePoint?.Name);
        popupContainerElement.SetAttributeValue(ResourceStrings.LookupString(-337331104), typedValue.MatchedBasePoint?.Guid.ToString());
        rootElement.Add(popupContainerElement);

        // A missing ModelId is written as 0.
        int truncate = typedValue.ModelId.HasValue ? typedValue.ModelId.Value : 0;
        var truncateContainerElement = new XElement(ResourceStrings.LookupString(-337324988));
        truncateContainerElement.SetAttributeValue(ResourceStrings.LookupString(-337331104), truncate);
        truncateContainerElement.SetAttributeValue(ResourceStrings.LookupString(-337370042), typedValue.ModelName);
        rootElement.Add(truncateContainerElement);

        content += rootElement.ToString();
        return content;
    }

    public override void LoadFromXml(string content)
    {
        base.LoadFromXml(content);
        // The base class has already loaded, even when content is empty.
        if (EnumHelpers.IsEmptyOrNullSequence(content))
        {
            return;
        }
        
        // Ordinal search for a prefix plus the element name. If it is found at index 40, the first
        // 40 characters, such as the external id, are dropped before parsing.
        string rootName = ResourceStrings.LookupString(-337320144) + ExportABXElementName;
        int startIndex = content.IndexOf(rootName, StringComparison.Ordinal);
        if (startIndex < 0)
        {
            return;
        }               
        string xml = content.Substring(startIndex);
        // Throws if the text from the root onward is not well-formed XML.
        var document = XDocument.Parse(xml);        
        
        XElement? truncateContainerElement = document.Descendants(ResourceStrings.LookupString(-337324988)).FirstOrDefault();
        if (truncateContainerElement != null)
        {
            string? value = truncateContainerElement?.Attribute(ResourceStrings.LookupString(-337331104))?.Value;    
            // Takes the attribute that BuildSettingsXml fills from ModelId. If the element is
            // absent, the element name keeps its previous value.
            SetElementName(value);  
        }
        
        // Unlike the element name, the source id and root name are always overwritten, with empty
        // strings when the base point element is missing.
        ReadBasePointAttributes(document, out string popupObject, out string defaultPopupValue);
        SetSourceId(popupObject);
        SetRootName(defaultPopupValue);
    }
}
