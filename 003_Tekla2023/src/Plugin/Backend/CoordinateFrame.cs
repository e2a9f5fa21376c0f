/*
 * Holds an origin point and two axis vectors describing a frame; the constructor stores them
 * through private setters, so only the getters are exposed afterwards and nothing normalizes the
 * axes or checks that they are perpendicular.
 */
using Tekla.Structures.Geometry3d;



/// <summary>A coordinate frame given by an origin and two axes.</summary>

internal struct CoordinateFrame

{

    private Point _origin;



    private Vector _axisX;



    private Vector _axisY;



    public CoordinateFrame(Point origin, Vector axisX, Vector axisY)

    {

        SetOrigin(origin);

        SetAxisX(axisX);

        SetAxisY(axisY);

    }



    public Point GetOrigin()

    {

        return _origin;

    }



    private void SetOrigin(Point value)

    {

        _origin = value;

    }



    public Vector GetAxisX()

    {

        return _axisX;

    }



    private void SetAxisX(Vector value)

    {

        _axisX = value;

    }



    public Vector GetAxisY()

    {

        return _axisY;

    }



    private void SetAxisY(Vector value)

    {

        _axisY = value;

    }

}
