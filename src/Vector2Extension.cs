/*
 * Rotation and signed-angle helpers for Vector2.
 */
using UnityEngine;

public static class Vector2Extension
{
    public static Vector2 Rotate(this Vector2 v, float degrees)
    {
        // Rotates counterclockwise about the z axis by the given degrees.
        return Quaternion.Euler(0, 0, degrees) * v;
    }

    public static float Angle(this Vector2 v)
    {
        float angle = Vector2.Angle(Vector2.right, v.normalized);
        // Vector2.Angle is unsigned (0 to 180). A negative cross-product z flips the sign, so
        // (0,-1) gives -90.
        if ((Vector3.Cross(Vector2.right, v).z < 0)) 
        {
            angle *= -1;
        }
        return angle;
    }
}
