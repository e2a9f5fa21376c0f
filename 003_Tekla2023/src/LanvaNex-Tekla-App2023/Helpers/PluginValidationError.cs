/*
 * Validates FileUploadData with FluentValidation and picks rule sets by whether the upload is
 * compressed and whether its Status is set. Helper methods split text at marker strings and test
 * whether text parses as XML.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using FluentValidation;
using FluentValidation.Results;

internal sealed partial class ModelValidator : BaseValidator<FileUploadData>
{
    public ModelValidator()
    {
        // Stop makes validation end at the first failing rule instead of collecting every failure.
        ClassLevelCascadeMode = CascadeMode.Stop;

        When(upload => upload.IsCompressed(), ConfigureCompressedRules);

        // The null and non-null Status branches exclude each other, so only one of them runs. The
        // compressed rules can apply alongside either.
        When(upload => upload.Status == null, ConfigureMissingStatusRules);

        When(upload => upload.Status != null, ConfigureStatusRules);
    }

    /// <summary>
    /// Returns the text before the first marker, or all of it when the marker is absent. The text
    /// must not be null.
    /// </summary>
    private static string GetTextBeforeMarker(string text)
    {
        int index = text.IndexOf(StringTable.Get(-260640340), StringComparison.Ordinal);
        if (index == 0)
        {
            return string.Empty;
        }

        if (index == -1)
        {
            return text;
        }

        return text.Substring(0, index);
    }

    /// <summary>
    /// Returns the text from the first marker onward, marker included, and falls back to the second
    /// marker. It returns empty when neither marker is found.
    /// </summary>
    private static string GetTextFromMarker(string text)
    {
        int index = text.IndexOf(StringTable.Get(-260640340), StringComparison.Ordinal);
        if (index < 0)
        {
            index = text.IndexOf(StringTable.Get(-260640447), StringComparison.Ordinal);
        }

        if (index < 0)
        {
            return string.Empty;
        }

        return text.Substring(index);
    }

    /// <summary>
    /// Only XmlException is caught, so only malformed content gives false.
    /// </summary>
    private static bool IsWellFormedXml(string text)
    {
        try
        {
            XDocument.Parse(text);
            return true;
        }
        catch (XmlException)
        {
            return false;
        }
    }
}
