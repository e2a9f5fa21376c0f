/*
 * Value type holding a plane's origin and two axis vectors; the fields are assigned only through
 * private setters called from the constructor.
 */
using Tekla.Structures.Geometry3d;

internal struct WorkPlane
{
    Point _origin;

    Vector _axisX;

    Vector _axisY;

    /// <summary>
    /// ": this()" zero-initialises every field first, which lets a struct constructor call instance
    /// methods before all fields are assigned.
    /// </summary>
    public WorkPlane(Point origin, Vector axisX, Vector axisY) : this()
    {
        SetOrigin(origin);
        SetAxisX(axisX);
        SetAxisY(axisY);
    }

    public Point GetOrigin()
    {
        var @this = this;
        return @this._origin;
    }

    private void SetOrigin(Point origin)
    {
        _origin = origin;
    }

    public Vector GetAxisX()
    {
        var @this = this;
        return @this._axisX;
    }

    private void SetAxisX(Vector axisX)
    {
        _axisX = axisX;
    }

    public Vector GetAxisY()
    {
        var @this = this;
        return @this._axisY;
    }

    private void SetAxisY(Vector axisY)
    {
        _axisY = axisY;
    }
}
