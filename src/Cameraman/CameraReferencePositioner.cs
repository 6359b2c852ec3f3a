/*
 * Sets the camera position to one target's position rotated by another target's orientation,
 * treating the first as a point in the second's frame. Without a target, the incoming position is
 * rotated instead. Without a reference, the target position is used as is.
 */
using UnityEngine;
using Inspector;
using Cameraman;

namespace Cameraman
{
    /// <summary>
    /// This positioner will add a <see cref="CameraTarget"/> local space to the <see cref="CameraTarget"/> position.
    /// </summary>
    [AddComponentMenu("")]
    [Descriptor(Name = "Reference Positioner", Description = "Take a target and apply it to the local space of another.")]
    public class CameraReferencePositioner: CameraPositioner
    {
        [CreateDerived]
        [Inspect]
        public CameraTarget target;
        [Inspect]
        [CreateDerived]
        public CameraTarget reference;

        public override CameraTransform Process(CameraTransform transform)
        {
            if(target != null)
            {
                transform.position = target.GetPosition();
            }

            if (reference != null)
            {
                transform.position = reference.GetOrientation() * transform.position;
            }

            return transform;
        }
    }
}
