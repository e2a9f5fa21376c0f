/*
 * Small 3D vector helpers: a plane from a normal and a point, the angle between two vectors, a
 * conjugated rotation, and tolerance tests for right angles and parallel directions.
 */
using System;
using static System.Math;

internal static class Rotation
{
    // 法線ベクトルと点から平面を算出
    public static Plane ComputeAngleAxis(Vector3D a, Vector3D b)
    {
        var distance = 0.0;
        a = Vector3D.Normalized(a);
        distance = -Vector3D.Dot(a, b);


        // Choosing distance = -n·b makes n·b + distance = 0 for the unit normal n.
        return new Plane(a, distance);
    }


    // 二ベクトル間の角度
    public static double ComputeRotationAngle(Vector3D vVector, Vector3D lVec, double tolerance)
    {
        vVector.Normalize();
        lVec.Normalize();

        // Both branches use 2*asin(chord / 2) on unit vectors. For an obtuse pair the chord is
        // taken to -lVec and the result is pi minus that angle. Example: (1,0,0) and (0,1,0) give
        // 2*asin(sqrt(2)/2) = pi/2.
        if (Vector3D.Dot(vVector, lVec) < 0)
        {
            var halfTurn = PI;
            var factor = 2;
            var sum = -vVector - lVec;


            return halfTurn - factor * Asin(sum.Length() / 2);
        }
        else
        {
            var factor = 2;
            var diff = vVector - lVec;



            return factor * Asin(diff.Length() / 2);
        }
    }



    public static AngleMath RotateQuaternion(Vector3D axis, AngleMath rotation)
    {
        var q = AngleMath.CreateTranslation(-axis);



        return q * rotation * AngleMath.Invert(q);
    }


    // ベクトル間の角度が直角かを閾値で判定
    public static bool IsRightAngle(Vector3D tar1, Vector3D tar2, double thd)
    {
        var da = tar1;
        var db = tar2;
        var a = Abs(Rotation.ComputeRotationAngle(da, db, 0.001) - (PI / 2));
        var s = thd;
        return a < s;
    }

    // ベクトルが平行かを閾値で判定
    public static bool AreParallel(Vector3D vec1, Vector3D vec2, double thd)
    {
        var aIn = vec1;
        var b = vec2;
        var cos = Abs(Vector3D.Dot(aIn, b) / (vec1.Length() * vec2.Length()));
        // Abs makes opposite directions count as parallel, and thd is a margin on the cosine.
        return cos > 1 - thd;
    }
}
