using System;
using System.Collections.Generic;

internal sealed class ExportOptions
{
    private BoundingBox2 _definition;
    private ExportTimestamp? _timestamp;
    private PivotMode _layout;
    private Vector3D _template;
    internal bool IsDefinitionDirty;
    internal bool IsLayoutDirty;
    internal bool IsTemplateDirty;
    internal bool IsOptionsDirty;
    private string _title;
    private string _subtitle;
    private bool _includeHeader;
    private ScaleMode _pageFitMode;
    private Func<string, bool, bool> _nameFilter;
    private bool _showWatermark;
    private double _marginLeft;
    private double _marginTop;
    private Alignment2 _paperSize;
    private double _zoom;
    public bool IsEnabled;
    private Dictionary<string, string> _metadata = new Dictionary<string, string>();
    private int _repeatCount = 1;

    public ExportOptions()
    {
        SetMarginTop(0d);
        SetPaperSize(default(Alignment2));
        SetNameFilter((name, value) => value);
        SetPageFitMode(ScaleMode.Letterbox);
        SetZoom(50d);
        SetShowWatermark(false);
    }

    public string GetTitle()
    {
        return _title;
    }

    public void SetTitle(string value)
    {
        _title = value;
    }

    public string GetSubtitle()
    {
        return _subtitle;
    }

    public void SetSubtitle(string value)
    {
        _subtitle = value;
    }

    public bool GetIncludeHeader()
    {
        return _includeHeader;
    }

    public void SetIncludeHeader(bool value)
    {
        _includeHeader = value;
    }

    public Dictionary<string, string> GetMetadata()
    {
        return _metadata;
    }

    public void SetMetadata(Dictionary<string, string> value)
    {
        _metadata = value;
    }

    public BoundingBox2 GetDefinition()
    {
        return _definition;
    }

    public void SetDefinition(BoundingBox2 value)
    {
        _definition = value;
        IsDefinitionDirty = true;
    }

    public ExportTimestamp? GetTimestamp()
    {
        return _timestamp;
    }

    public void SetTimestamp(ExportTimestamp? value)
    {
        _timestamp = value;
        IsDefinitionDirty = true;
    }

    public PivotMode GetLayout()
    {
        return _layout;
    }

    public void SetLayout(PivotMode value)
    {
        _layout = value;
        IsLayoutDirty = true;
    }

    public ScaleMode GetPageFitMode()
    {
        return _pageFitMode;
    }

    public void SetPageFitMode(ScaleMode value)
    {
        _pageFitMode = value;
    }

    public Func<string, bool, bool> GetNameFilter()
    {
        return _nameFilter;
    }

    public void SetNameFilter(Func<string, bool, bool> value)
    {
        _nameFilter = value;
    }

    public bool GetShowWatermark()
    {
        return _showWatermark;
    }

    public void SetShowWatermark(bool value)
    {
        _showWatermark = value;
    }

    public double GetMarginLeft()
    {
        return _marginLeft;
    }

    public void SetMarginLeft(double value)
    {
        _marginLeft = value;
    }

    public int GetRepeatCount()
    {
        return _repeatCount;
    }

    public void SetRepeatCount(int value)
    {
        _repeatCount = value;
    }

    public double GetMarginTop()
    {
        return _marginTop;
    }

    public void SetMarginTop(double value)
    {
        _marginTop = value;
    }

    public Alignment2 GetPaperSize()
    {
        return _paperSize;
    }

    public void SetPaperSize(Alignment2 value)
    {
        _paperSize = value;
    }

    public double GetZoom()
    {
        return _zoom;
    }

    public void SetZoom(double value)
    {
        _zoom = value;
    }

    public Vector3D GetTemplate()
    {
        return _template;
    }

    public void SetTemplate(Vector3D value)
    {
        _template = value;
        IsTemplateDirty = true;
    }
}
