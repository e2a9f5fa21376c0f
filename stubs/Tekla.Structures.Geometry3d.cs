// Stand-in for the Tekla Structures Open API (Tekla.Structures.Geometry3d: points, vectors, matrices), not Tekla's code.
using System;
using System.Collections;

namespace Tekla.Structures.Geometry3d
{
    /// <summary>A point in 3D space.</summary>
    public class Point
    {
        public double X;
        public double Y;
        public double Z;

        public Point()
        {
        }

        public Point(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Point(double x, double y)
            : this(x, y, 0.0)
        {
        }

        public Point(Point point)
        {
            X = point.X;
            Y = point.Y;
            Z = point.Z;
        }

        public static Point operator +(Point p1, Point p2)
        {
            return new Point(p1.X + p2.X, p1.Y + p2.Y, p1.Z + p2.Z);
        }

        public static Point operator -(Point p1, Point p2)
        {
            return new Point(p1.X - p2.X, p1.Y - p2.Y, p1.Z - p2.Z);
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.000}, {1:0.000}, {2:0.000})", X, Y, Z);
        }
    }

    /// <summary>A direction in 3D space.</summary>
    public class Vector : Point
    {
        public Vector()
        {
        }

        public Vector(double x, double y, double z)
            : base(x, y, z)
        {
        }

        public Vector(Point point)
            : base(point)
        {
        }

        public double GetLength()
        {
            return Math.Sqrt(X * X + Y * Y + Z * Z);
        }

        public double Normalize()
        {
            return Normalize(1.0);
        }

        public double Normalize(double newLength)
        {
            double length = GetLength();
            if (length > 0.0)
            {
                double factor = newLength / length;
                X *= factor;
                Y *= factor;
                Z *= factor;
            }
            return GetLength();
        }

        public Vector GetNormal()
        {
            Vector normal = new Vector(this);
            normal.Normalize();
            return normal;
        }

        public double Dot(Vector other)
        {
            return X * other.X + Y * other.Y + Z * other.Z;
        }

        public Vector Cross(Vector other)
        {
            return new Vector(
                Y * other.Z - Z * other.Y,
                Z * other.X - X * other.Z,
                X * other.Y - Y * other.X);
        }

        public static Vector operator *(Vector vector, double factor)
        {
            return new Vector(vector.X * factor, vector.Y * factor, vector.Z * factor);
        }
    }

    /// <summary>A 4x3 transformation matrix (rotation rows 0-2, translation row 3).</summary>
    public class Matrix
    {
        private readonly double[,] values = new double[4, 3];

        public Matrix()
        {
            values[0, 0] = 1.0;
            values[1, 1] = 1.0;
            values[2, 2] = 1.0;
        }

        public double this[int row, int column]
        {
            get { return values[row, column]; }
            set { values[row, column] = value; }
        }

        public Point Transform(Point point)
        {
            return new Point(
                point.X * values[0, 0] + point.Y * values[1, 0] + point.Z * values[2, 0] + values[3, 0],
                point.X * values[0, 1] + point.Y * values[1, 1] + point.Z * values[2, 1] + values[3, 1],
                point.X * values[0, 2] + point.Y * values[1, 2] + point.Z * values[2, 2] + values[3, 2]);
        }
    }

    /// <summary>An origin and two axes.</summary>
    public class CoordinateSystem
    {
        public CoordinateSystem()
            : this(new Point(), new Vector(1.0, 0.0, 0.0), new Vector(0.0, 1.0, 0.0))
        {
        }

        public CoordinateSystem(Point origin, Vector axisX, Vector axisY)
        {
            Origin = origin;
            AxisX = axisX;
            AxisY = axisY;
        }

        public Point Origin { get; set; }

        public Vector AxisX { get; set; }

        public Vector AxisY { get; set; }
    }

    /// <summary>Axis-aligned bounding box.</summary>
    public class AABB
    {
        public AABB()
        {
            MinPoint = new Point();
            MaxPoint = new Point();
        }

        public AABB(Point minPoint, Point maxPoint)
        {
            MinPoint = minPoint;
            MaxPoint = maxPoint;
        }

        public Point MinPoint { get; set; }

        public Point MaxPoint { get; set; }

        public Point GetCenterPoint()
        {
            return new Point(
                (MinPoint.X + MaxPoint.X) / 2.0,
                (MinPoint.Y + MaxPoint.Y) / 2.0,
                (MinPoint.Z + MaxPoint.Z) / 2.0);
        }

        public bool IsInside(Point point)
        {
            return point.X >= MinPoint.X && point.X <= MaxPoint.X
                && point.Y >= MinPoint.Y && point.Y <= MaxPoint.Y
                && point.Z >= MinPoint.Z && point.Z <= MaxPoint.Z;
        }
    }

    /// <summary>An infinite line through a point in a direction.</summary>
    public class Line
    {
        public Line()
        {
            Origin = new Point();
            Direction = new Vector();
        }

        public Line(Point p1, Point p2)
        {
            Origin = new Point(p1);
            Direction = new Vector(p2 - p1);
        }

        public Point Origin { get; set; }

        public Vector Direction { get; set; }
    }

    /// <summary>A line between two points.</summary>
    public class LineSegment
    {
        public LineSegment()
        {
            Point1 = new Point();
            Point2 = new Point();
        }

        public LineSegment(Point point1, Point point2)
        {
            Point1 = point1;
            Point2 = point2;
        }

        public Point Point1 { get; set; }

        public Point Point2 { get; set; }

        public double Length()
        {
            return new Vector(Point2 - Point1).GetLength();
        }
    }

    /// <summary>A list of points.</summary>
    public class Polygon
    {
        public Polygon()
        {
            Points = new ArrayList();
        }

        public ArrayList Points { get; set; }
    }
}
