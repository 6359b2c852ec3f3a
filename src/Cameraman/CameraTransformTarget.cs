using UnityEngine;
using Inspector;

namespace Cameraman
{
    /// <summary>
    /// The position and rotation of a Transform in the scene.
    /// </summary>
    [Descriptor(Name = "Transform Target")]
    [AddComponentMenu("")]
    public class CameraTransformTarget : CameraTarget
    {
        [Inspect]
        public Transform target;

        public override Vector3 GetPosition()
        {
            return target.position;
        }

        public override Quaternion GetOrientation()
        {
            return target.rotation;
        }
    }
}
