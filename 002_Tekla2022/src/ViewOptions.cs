/*
 * Mutable settings holder for a PublishRequest root, a DrawingKind target, several descriptive
 * strings, a visibility flag, three optional 3D points and an optional minimum and maximum. Every
 * member is a plain get/set pair with no validation and no cross-field checks. Null strings pass
 * through unchanged, and so does a minimum larger than the maximum.
 */
using System;

public sealed class ViewOptions
{
    /// <summary>
    /// Root is the only member exposed as a property; the others use Get and Set methods.
    /// </summary>
    private PublishRequest _root;
    public PublishRequest Root
    {
        get
        {
            return this._root;
        }
        set
        {
            this._root = value;
        }
    }
    /// <summary>
    /// Holds DrawingKind's default value until SetTarget is called.
    /// </summary>
    private DrawingKind _target;
    public DrawingKind GetTarget()
    {
        return this._target;
    }
    public void SetTarget(DrawingKind value)
    {
        this._target = value;
    }
    /// <summary>
    /// All the string fields stay null until they are set, and nothing replaces null with a
    /// fallback.
    /// </summary>
    private string _title;
    public string GetTitle()
    {
        return this._title;
    }
    public void SetTitle(string value)
    {
        this._title = value;
    }
    private string _description;
    public string GetDescription()
    {
        return this._description;
    }
    public void SetDescription(string value)
    {
        this._description = value;
    }
    private string _category;
    public string GetCategory()
    {
        return this._category;
    }
    public void SetCategory(string value)
    {
        this._category = value;
    }
    private string _reference;
    public string GetReference()
    {
        return this._reference;
    }
    public void SetReference(string value)
    {
        this._reference = value;
    }
    private string _status;
    public string GetStatus()
    {
        return this._status;
    }
    public void SetStatus(string value)
    {
        this._status = value;
    }
    private string _comment;
    public string GetComment()
    {
        return this._comment;
    }
    public void SetComment(string value)
    {
        this._comment = value;
    }
    /// <summary>
    /// Starts false until SetVisible is called, unlike ScaledDrawingItem.IsVisible, which starts
    /// true.
    /// </summary>
    private bool _visible;
    public bool IsVisible()
    {
        return this._visible;
    }
    public void SetVisible(bool value)
    {
        this._visible = value;
    }
    /// <summary>
    /// Nullable lets callers tell a point that was never set apart from a default Vector32.
    /// </summary>
    private Nullable<Vector32> _startPoint;
    public Nullable<Vector32> GetStartPoint()
    {
        return this._startPoint;
    }
    public void SetStartPoint(Nullable<Vector32> value)
    {
        this._startPoint = value;
    }
    private Nullable<Vector32> _endPoint;
    public Nullable<Vector32> GetEndPoint()
    {
        return this._endPoint;
    }
    public void SetEndPoint(Nullable<Vector32> value)
    {
        this._endPoint = value;
    }
    /// <summary>
    /// Null means no origin was given, and callers must check HasValue before reading Value.
    /// </summary>
    private Nullable<Vector32> _origin;
    public Nullable<Vector32> GetOrigin()
    {
        return this._origin;
    }
    public void SetOrigin(Nullable<Vector32> value)
    {
        this._origin = value;
    }
    /// <summary>
    /// Null means no lower bound. No check keeps it at or below the maximum.
    /// </summary>
    private Nullable<double> _minValue;
    public Nullable<double> GetMinValue()
    {
        return this._minValue;
    }
    public void SetMinValue(Nullable<double> value)
    {
        this._minValue = value;
    }
    /// <summary>
    /// Null means no upper bound, and the maximum is stored independently of the minimum.
    /// </summary>
    private Nullable<double> _maxValue;
    public Nullable<double> GetMaxValue()
    {
        return this._maxValue;
    }
    public void SetMaxValue(Nullable<double> value)
    {
        this._maxValue = value;
    }
}
