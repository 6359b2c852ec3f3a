using UnityEngine;

namespace Cameraman
{
    /// <summary>
    /// Turns the camera's current transform into the one it should have this frame.
    /// </summary>
    public abstract class CameraPositioner : MonoBehaviour
    {
        /// <summary>
        /// Called when a camera switches to this positioner.
        /// </summary>
        public virtual void Init() { }

        public abstract CameraTransform Process(CameraTransform transform);
    }
}
