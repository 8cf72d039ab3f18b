/*
 * Rotates vectors toward a target direction or by an angle about an axis. The input is returned
 * untouched when there is no rotation, and x and z are flipped directly for a half turn about Y.
 */
using UnityEngine;
namespace Base.Utils
{
    public class TransformUtils
    {
        public static Vector3 rotateByDir(Vector3 source, Vector3 dir)
        {
            // Vector3 == is approximate, so a dir very close to back also takes this path; e.g.
            // (1, 0, 2) becomes (-1, 0, -2).
            if (dir == Vector3.back)
            {
                return new Vector3(-source.x, source.y, -source.z);
            }
            if (dir == Vector3.forward)
            {
                return source;
            }
            return Quaternion.FromToRotation(Vector3.forward, dir) * source;
        }
        public static Vector3 rotateByAngle(float angle, Vector3 source, Vector3 axis)
        {
            // Exact float match, and only about the Y axis; e.g. 179.9 goes through AngleAxis.
            if (angle == 180 && axis == Vector3.up)
            {
                return new Vector3(-source.x, source.y, -source.z);
            }
            if (angle == 0)
            {
                return source;
            }
            return Quaternion.AngleAxis(angle, axis) * source;
        }
    }
}
