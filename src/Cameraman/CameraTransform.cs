using UnityEngine;

namespace Cameraman
{
    /// <summary>
    /// A camera's placement; fieldOfView is vertical, in degrees.
    /// </summary>
    public struct CameraTransform
    {
        public Vector3 position;
        public Quaternion rotation;
        public float fieldOfView;
    }
}
