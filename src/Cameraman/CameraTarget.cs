using UnityEngine;

namespace Cameraman
{
    /// <summary>
    /// A point and a direction that positioners and other targets read.
    /// </summary>
    public abstract class CameraTarget : MonoBehaviour
    {
        public abstract Vector3 GetPosition();
        public abstract Quaternion GetOrientation();
    }
}
