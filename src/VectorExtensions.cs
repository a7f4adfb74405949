/*
 * Geometry helpers for ray segments, mostly on the XZ plane: Perp2D and InsideInterval serve
 * LineLineIntersection, and ForcePlaneXZ and OverrideAtIndex flatten Y before the intersection and
 * bisector math.
 */
using System.Linq;
using UnityEngine;

public static class VectorExtensions
{
    //from point s10 -> s00 and from s01 -> s11 find the centre of s01 and s11
    public static bool FrontHit(out Vector3 hit, Vector3 s00, Vector3 s01, Vector3 s10, Vector3 s11)
    {
        //v1
        //	| |
        //	| |
        //  v0

        var dir0 = (s00 - s10).normalized;
        var dir1 = (s01 - s11).normalized;

        hit = Vector3.zero;

        const float Tolerance = 0.001f;
        // Continues only if the two directions are opposite, with a dot product within 0.001 of
        // -1, such as (0,0,1) and (0,0,-1).
        if (Mathf.Abs(Vector3.Dot(dir0, dir1) + 1) > Tolerance)
            return false;
        var parallelCheck = Vector3.Dot((s11 - s00).normalized, (s01 - s11).normalized);
        if (Mathf.Abs(parallelCheck + 1) < Tolerance)
            return false;
        hit = Vector3.Lerp(s01, s11, .5f);

        return true;
    }

    public static Vector3 Perp2D(this Vector3 a)
    {
        // Maps (x,y,z) to (z,y,-x), a quarter turn in XZ, so (1,0,0) becomes (0,0,-1).
        var c = a.x;
        a.x = a.z;
        a.z = -c;
        return a;
    }

    public static bool InsideInterval(this float t, float a = 0, float b = 1)
    {
        const float Tolerance = 0.001f;
        // The test is strict with a 0.001 margin, so with the default bounds 0.5 passes but 0.9995
        // fails.
        return t > a + Tolerance && t < b - Tolerance;
    }

    //http://mathworld.wolfram.com/Line-LineIntersection.html
    public static bool LineLineIntersection(out Vector3 intersection, Vector3 o1, Vector3 r1, Vector3 o2, Vector3 r2)
    {
        o1 = o1.ForcePlaneXZ();
        o2 = o2.ForcePlaneXZ();
        r1 = r1.ForcePlaneXZ();
        r2 = r2.ForcePlaneXZ();
        var dir1 = r1 - o1;
        var dir2 = r2 - o2;

        const float Tolerance = 0.001f;
        intersection = Vector3.zero;
        // This is a 2D cross product; if its square is below 0.001 the lines count as
        // near-parallel and no hit is reported.
        var def = Vector3.Dot(dir1, dir2.Perp2D());
        if (def * def < Tolerance)
            return false;
        // t and u are fractions along each segment: o1=(0,0,0), r1=(2,0,0), o2=(1,0,-1),
        // r2=(1,0,1) give def=4, t=u=0.5 and an intersection at (1,0,0).
        var t = Vector3.Dot(o2 - o1, dir2.Perp2D()) / def;
        var u = Vector3.Dot(o1 - o2, dir1.Perp2D()) / Vector3.Dot(dir2, dir1.Perp2D());
        if (!t.InsideInterval() || !u.InsideInterval())
            return false;
        intersection = Vector3.Lerp(o1, r1, t);
        return true;
    }

    //http://stackoverflow.com/questions/3790332/how-can-i-calculate-the-angle-bisector-of-two-lines
    public static Vector3 BisectorDir(Vector3 a, Vector3 b, Vector3 c)
    {
        a = a.OverrideAtIndex(1, 0);
        b = b.OverrideAtIndex(1, 0);
        c = c.OverrideAtIndex(1, 0);

        var ab = a - b;
        var cb = c - b;
        var v = Vector3.Cross(ab, cb);

        var angle = Vector3.Angle(ab, cb);
        var q = Quaternion.AngleAxis(angle / 2.0f, v);
        // Turning ab by half the angle about the cross axis lands it on the bisector: a=(1,0,0),
        // b=0, c=(0,0,1) give (0.707,0,0.707), which is returned negated.
        var bisectorDir = q * ab;
        return -bisectorDir;
    }

    public static Vector3 ForcePlaneXZ(this Vector3 v)
    {
        v.y = 0;
        return v;
    }

    public static Vector3 OverrideAtIndex(this Vector3 v, int index, float value)
    {
        v[index] = value;
        return v;
    }
}
