/*
 * Holds a named layout record of doubles, a flag, an element kind and an optional timestamp, built
 * either from a name and label or from an XML string. The XML constructor finds the TeklaElement
 * child, reads its version attribute, and fills fields in layered steps, so each newer version
 * adds to, and may override, what older ones set. Attribute text passes through private parse
 * helpers that turn empty or "#" values into defaults. The accessors are plain get/set pairs,
 * while the Point2D helpers and HasGeometry combine stored values.
 */
using System;
using System.Globalization;
using System.Xml.Linq;

internal sealed class LayoutSettings
{
    private double originX;

    private double originY;

    private double sizeX;

    private double sizeY;

    private double offsetX;

    private double offsetY;

    private double scale;

    private double opacity;

    private bool isEnabled;

    private double rotation;

    private string name;

    private string label;

    private ElementKind kind;

    private long? timestamp;

    /// <summary>
    /// Leaves every numeric field at zero, the flag false, the kind at its default and the
    /// timestamp null.
    /// </summary>
    public LayoutSettings(string name, string label)
    {
        this.SetName(name);
        this.SetLabel(label);
    }

    /// <summary>
    /// Sets error to true when the XML is empty, has no TeklaElement child, or yields no name; a
    /// version below 2 sets no fields, so the name stays null and error ends up true.
    /// </summary>
    public LayoutSettings(string xml, out bool error)
    {
        if (xml == string.Empty)
        {
            error = true;
            return;
        }
        // XElement.Parse throws on malformed XML, and Element looks only at direct children of the
        // root.
        XElement xelement = XElement.Parse(xml).Element("TeklaElement");
        if (xelement == null)
        {
            error = true;
            return;
        }
        int formatVersion = int.Parse(xelement.Attribute("version").Value);
        // Version 2 also seeds opacity 1, IsEnabled false, rotation 0 and the default kind, so a
        // version 2 record has these values even though it carries no attributes for them.
        if (formatVersion >= 2)
        {
            this.SetOriginX(LayoutSettings.ParseDoubleAttribute(xelement.Attribute("boundingBoxWidth")?.Value));
            this.SetOriginY(LayoutSettings.ParseDoubleAttribute(xelement.Attribute("boundingBoxLength")?.Value));
            this.SetSizeX(LayoutSettings.ParseDoubleAttribute(xelement.Attribute("boundingBoxHeight")?.Value));
            this.SetSizeY(LayoutSettings.ParseDoubleAttribute(xelement.Attribute("boundingBoxVerticalOffsetInWorkPlane")?.Value));
            this.SetOffsetX(LayoutSettings.ParseDoubleAttribute(xelement.Attribute(StringPool.GetString(744479042))?.Value));
            this.SetScale(LayoutSettings.ParseDoubleAttribute(xelement.Attribute(StringPool.GetString(744479094))?.Value));
            this.SetOffsetY(LayoutSettings.ParseDoubleAttribute(xelement.Attribute(StringPool.GetString(744479080))?.Value));
            this.SetLabel(xelement.Attribute("name")?.Value);
            this.SetName(xelement.Attribute("guid")?.Value);
            this.SetOpacity(1d);
            this.SetIsEnabled(false);
            this.SetRotation(0d);
            this.SetKind(default(ElementKind));
        }
        // Overrides the version 2 defaults; for example, version 3 with
        // translationScaleFactorXInMeters="0.5" gives opacity 0.5, while an absent attribute gives
        // 0 rather than the earlier 1.
        if (formatVersion >= 3)
        {
            this.SetOpacity(LayoutSettings.ParseDoubleAttribute(xelement.Attribute("translationScaleFactorXInMeters")?.Value));
            this.SetIsEnabled(LayoutSettings.ParseBoolAttribute(xelement.Attribute("translationScaleFactorYInMeters")?.Value));
            this.SetRotation(LayoutSettings.ParseDoubleAttribute(xelement.Attribute("translationOffset")?.Value));
            this.SetKind((ElementKind)LayoutSettings.ParseIntAttribute(xelement.Attribute("translationRelativeToFloor")?.Value));
        }
        // Below version 4 the timestamp stays null.
        if (formatVersion >= 4)
        {
            this.SetTimestamp(LayoutSettings.ParseLongAttribute(xelement.Attribute("translationFloor")?.Value));
        }
        // "#" in the XML marks an absent value, so it is mapped to null here, as the parse helpers
        // do for other fields.
        if (this.GetLabel() == "#")
        {
            this.SetLabel(null);
        }
        if (this.GetName() == "#")
        {
            this.SetName(null);
        }
        // A missing guid attribute leaves the name null and flags an error even when every other
        // field was read.
        error = this.GetName() == null;
    }

    public double GetOriginX()
    {
        return this.originX;
    }

    public void SetOriginX(double value)
    {
        this.originX = value;
    }

    public double GetOriginY()
    {
        return this.originY;
    }

    public void SetOriginY(double value)
    {
        this.originY = value;
    }

    public double GetSizeX()
    {
        return this.sizeX;
    }

    public void SetSizeX(double value)
    {
        this.sizeX = value;
    }

    public double GetSizeY()
    {
        return this.sizeY;
    }

    public void SetSizeY(double value)
    {
        this.sizeY = value;
    }

    public double GetOffsetX()
    {
        return this.offsetX;
    }

    public void SetOffsetX(double value)
    {
        this.offsetX = value;
    }

    public double GetOffsetY()
    {
        return this.offsetY;
    }

    public void SetOffsetY(double value)
    {
        this.offsetY = value;
    }

    public double GetScale()
    {
        return this.scale;
    }

    public void SetScale(double value)
    {
        this.scale = value;
    }

    public double GetOpacity()
    {
        return this.opacity;
    }

    public void SetOpacity(double value)
    {
        this.opacity = value;
    }

    public bool GetIsEnabled()
    {
        return this.isEnabled;
    }

    public void SetIsEnabled(bool value)
    {
        this.isEnabled = value;
    }

    public double GetRotation()
    {
        return this.rotation;
    }

    public void SetRotation(double value)
    {
        this.rotation = value;
    }

    public string GetName()
    {
        return this.name;
    }

    public void SetName(string value)
    {
        this.name = value;
    }

    public string GetLabel()
    {
        return this.label;
    }

    public void SetLabel(string value)
    {
        this.label = value;
    }

    public ElementKind GetKind()
    {
        return this.kind;
    }

    public void SetKind(ElementKind value)
    {
        this.kind = value;
    }

    public long? GetTimestamp()
    {
        return this.timestamp;
    }

    public void SetTimestamp(long? value)
    {
        this.timestamp = value;
    }

    public Point2D GetOriginPoint()
    {
        return new Point2D(this.GetOriginX(), this.GetOriginY());
    }

    public Point2D GetSizePoint()
    {
        return new Point2D(this.GetSizeX(), this.GetSizeY());
    }

    /// <summary>
    /// Pairs the scale value with offsetY; offsetX is not used here.
    /// </summary>
    public Point2D GetOffsetPoint()
    {
        return new Point2D(this.GetScale(), this.GetOffsetY());
    }

    /// <summary>
    /// True when a label exists, or when sizeX, sizeY and originX are all nonzero; originY is not
    /// checked.
    /// </summary>
    public bool HasGeometry()
    {
        return this.GetLabel() != null || (this.GetSizeX() != 0.0 && this.GetSizeY() != 0.0 && this.GetOriginX() != 0.0);
    }

    public bool IsNameEmpty()
    {
        return string.IsNullOrEmpty(this.GetName());
    }

    /// <summary>
    /// Each parse helper returns its type's default for null, empty or "#" text and otherwise lets
    /// Parse throw on text it cannot read.
    /// </summary>
    private static int ParseIntAttribute(string value)
    {
        if (string.IsNullOrEmpty(value) || value == "#")
        {
            return 0;
        }
        return int.Parse(value);
    }

    private static double ParseDoubleAttribute(string value)
    {
        if (string.IsNullOrEmpty(value) || value == "#")
        {
            return 0d;
        }
        // InvariantCulture makes "1.5" parse the same under any thread culture.
        return double.Parse(value, CultureInfo.InvariantCulture);
    }

    private static bool ParseBoolAttribute(string value)
    {
        if (string.IsNullOrEmpty(value) || value == "#")
        {
            return false;
        }
        return bool.Parse(value);
    }

    /// <summary>
    /// Returns null instead of 0, so a missing timestamp stays distinguishable from a zero one.
    /// </summary>
    private static long? ParseLongAttribute(string value)
    {
        if (string.IsNullOrEmpty(value) || value == "#")
        {
            return null;
        }
        return long.Parse(value);
    }
}
