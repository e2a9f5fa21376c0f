/*
 * Holds a set of numeric, flag, text, mode and optional timeout settings, built either from a
 * label and title or from an XML string. The XML constructor finds a child element, reads a
 * version number and fills fields in cumulative tiers. Version 2 and up reads the core values and
 * seeds defaults for later ones, 3 and up overwrites those defaults, and 4 adds the timeout.
 * Attribute text goes through private parse helpers that map missing, empty or sentinel text to a
 * default. Range getters pair fields into Vector2D values, and HasData and IsLabelEmpty answer
 * presence checks.
 */
using System;
using System.Globalization;
using System.Xml.Linq;

internal sealed class ConfigRecord
{
    private double scale;
    private double offset;
    private double margin;
    private double padding;
    private double spacing;
    private double tolerance;
    private double threshold;
    private double limit;
    private bool isEnabled;
    private double weight;
    private string label;
    private string title;
    private ModeKind mode;
    private long? timeout;

    public ConfigRecord(string label, string title)
    {
        SetLabel(label);
        SetTitle(title);
    }

    /// <summary>
    /// Sets isEmpty true and leaves every field at its default when the text is empty or the
    /// expected child element is absent. Otherwise isEmpty is true only when the label is still
    /// null after parsing, so any version below 2, which assigns nothing, also reports empty.
    /// </summary>
    public ConfigRecord(string xml, out bool isEmpty)
    {
        if (xml == string.Empty)
        {
            isEmpty = true;
            return;
        }

        XElement element = XElement.Parse(xml).Element(ResourceStrings.LookupString(-337308702));
        if (element == null)
        {
            isEmpty = true;
            return;
        }

        // The version attribute is read without a null check and parsed with int.Parse, so it must
        // be present and numeric. The tiers below are cumulative: for example, version 3 runs both
        // the 2 and 3 blocks.
        int version = int.Parse(element.Attribute(ResourceStrings.LookupString(-337308717)).Value);
        if (version >= 2)
        {
            SetScale(ParseDouble(element.Attribute(ResourceStrings.LookupString(-337309124))?.Value));
            SetOffset(ParseDouble(element.Attribute(ResourceStrings.LookupString(-337309130))?.Value));
            SetMargin(ParseDouble(element.Attribute(ResourceStrings.LookupString(-337309143))?.Value));
            SetPadding(ParseDouble(element.Attribute(ResourceStrings.LookupString(-337309154))?.Value));
            SetSpacing(ParseDouble(element.Attribute(ResourceStrings.LookupString(-337309165))?.Value));
            SetThreshold(ParseDouble(element.Attribute(ResourceStrings.LookupString(-337309177))?.Value));
            SetTolerance(ParseDouble(element.Attribute(ResourceStrings.LookupString(-337309067))?.Value));
            SetTitle(element.Attribute(ResourceStrings.LookupString(-337309077))?.Value);
            SetLabel(element.Attribute(ResourceStrings.LookupString(-337309108))?.Value);
            // Seeds the version 3 fields so that a version 2 record gets limit 1 rather than the
            // field default of 0.
            SetLimit(1d);
            SetIsEnabled(false);
            SetWeight(0d);
            SetMode(default(ModeKind));
        }

        if (version >= 3)
        {
            SetLimit(ParseDouble(element.Attribute(ResourceStrings.LookupString(-337311876))?.Value));
            SetIsEnabled(ParseBool(element.Attribute(ResourceStrings.LookupString(-337309001))?.Value));
            SetWeight(ParseDouble(element.Attribute(ResourceStrings.LookupString(-337309024))?.Value));
            SetMode((ModeKind)ParseInt(element.Attribute(ResourceStrings.LookupString(-337309033))?.Value));
        }

        if (version >= 4)
        {
            // Only version 4 and above set the timeout; otherwise it stays null.
            SetTimeout(ParseNullableLong(element.Attribute(ResourceStrings.LookupString(-337309049))?.Value));
        }

        // A title or label equal to the same sentinel string the parse helpers treat as absent
        // becomes null, and a null label in turn makes isEmpty true.
        if (GetTitle() == ResourceStrings.LookupString(-337322950))
        {
            SetTitle(null);
        }

        if (GetLabel() == ResourceStrings.LookupString(-337322950))
        {
            SetLabel(null);
        }

        isEmpty = GetLabel() == null;
    }

    public double GetScale() => scale;

    public void SetScale(double value) => scale = value;

    public double GetOffset() => offset;

    public void SetOffset(double value) => offset = value;

    public double GetMargin() => margin;

    public void SetMargin(double value) => margin = value;

    public double GetPadding() => padding;

    public void SetPadding(double value) => padding = value;

    public double GetSpacing() => spacing;

    public void SetSpacing(double value) => spacing = value;

    public double GetTolerance() => tolerance;

    public void SetTolerance(double value) => tolerance = value;

    public double GetThreshold() => threshold;

    public void SetThreshold(double value) => threshold = value;

    public double GetLimit() => limit;

    public void SetLimit(double value) => limit = value;

    public bool GetIsEnabled() => isEnabled;

    public void SetIsEnabled(bool value) => isEnabled = value;

    public double GetWeight() => weight;

    public void SetWeight(double value) => weight = value;

    public string GetLabel() => label;

    public void SetLabel(string value) => label = value;

    public string GetTitle() => title;

    public void SetTitle(string value) => title = value;

    public ModeKind GetMode() => mode;

    public void SetMode(ModeKind value) => mode = value;

    public long? GetTimeout() => timeout;

    public void SetTimeout(long? value) => timeout = value;

    /// <summary>
    /// Each range getter packs two fields into a Vector2D in the order shown; the third one pairs
    /// threshold before tolerance.
    /// </summary>
    public Vector2D GetFirstRange()
    {
        return new Vector2D(GetScale(), GetOffset());
    }

    public Vector2D GetSecondRange()
    {
        return new Vector2D(GetMargin(), GetPadding());
    }

    public Vector2D GetThirdRange()
    {
        return new Vector2D(GetThreshold(), GetTolerance());
    }

    /// <summary>
    /// Returns true whenever a title is set; otherwise margin, padding and scale must all be
    /// nonzero. For example, title null, margin 2, padding 3 and scale 0 gives false.
    /// </summary>
    public bool HasData()
    {
        if (GetTitle() != null)
        {
            return true;
        }

        if (GetMargin() == 0d || GetPadding() == 0d)
        {
            return false;
        }

        return GetScale() != 0d;
    }

    public bool IsLabelEmpty()
    {
        return string.IsNullOrEmpty(GetLabel());
    }

    /// <summary>
    /// Null, empty or sentinel text yields 0; any other text must be a valid integer or int.Parse
    /// throws. The constructor casts this result to ModeKind, so absent text maps to the default
    /// mode.
    /// </summary>
    private static int ParseInt(string text)
    {
        if (string.IsNullOrEmpty(text) || text == ResourceStrings.LookupString(-337322950))
        {
            return 0;
        }

        return int.Parse(text);
    }

    private static double ParseDouble(string text)
    {
        if (string.IsNullOrEmpty(text) || text == ResourceStrings.LookupString(-337322950))
        {
            return 0d;
        }

        // Invariant culture makes a period the decimal separator on any machine locale, so "1.5"
        // parses to 1.5.
        return double.Parse(text, CultureInfo.InvariantCulture);
    }

    private static bool ParseBool(string text)
    {
        if (string.IsNullOrEmpty(text) || text == ResourceStrings.LookupString(-337322950))
        {
            return false;
        }

        // bool.Parse accepts only true or false, ignoring case and surrounding whitespace; any
        // other text throws.
        return bool.Parse(text);
    }

    private static long? ParseNullableLong(string text)
    {
        if (string.IsNullOrEmpty(text) || text == ResourceStrings.LookupString(-337322950))
        {
            // Absent text stays null rather than becoming 0, which keeps an unset timeout distinct
            // from a zero timeout.
            return default(long?);
        }

        return new long?(long.Parse(text));
    }
}
