using UnityEngine;

namespace Cameraman
{
    public static class Math3D
    {
        /// <summary>
        /// The point projected on the plane through a, b and c.
        /// </summary>
        public static Vector3 PointPlaneProjection(Vector3 a, Vector3 b, Vector3 c, Vector3 point)
        {
            return new Plane(a, b, c).ClosestPointOnPlane(point);
        }
    }
}
