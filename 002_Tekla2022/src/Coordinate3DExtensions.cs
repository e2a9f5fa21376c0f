/*
 * Groups an origin point and two axis vectors into a value type that describes a local 3D frame.
 */
using Tekla.Structures.Geometry3d;

internal struct Frame3d
{
    private Point _origin;
    private Vector _vecX;
    private Vector _vecY;


    public Frame3d(Point origin, Vector vecX, Vector vecY)
    {
        // A struct constructor must assign every field before it can call instance methods, so the
        // fields are nulled first and then set through the private setters.
        _origin = null;
        _vecX = null;
        _vecY = null;
        SetOrigin(origin);
        SetAxisX(vecX);
        SetAxisY(vecY);
    }

    public Point GetOrigin() { return _origin; }
    private void SetOrigin(Point value) { _origin = value; }
    public Vector GetAxisX() { return _vecX; }
    private void SetAxisX(Vector value) { _vecX = value; }
    public Vector GetAxisY() { return _vecY; }
    private void SetAxisY(Vector value) { _vecY = value; }
}
