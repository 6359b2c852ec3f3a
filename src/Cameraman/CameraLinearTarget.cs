/*
 * Produces a position that follows another target but is held to a line through a reference
 * target, running along the reference's forward direction. The target's position is projected onto
 * that line. An offset is then added, either in world axes or rotated by this target's own
 * orientation.
 */
using UnityEngine;
using Inspector;
using Cameraman;

namespace Cameraman
{
    /// <summary>
    /// The camera will move on a given line.
    /// </summary>
    [Descriptor(Name = "Linear Target", Description = "The camera stick to a line, projection from the target.")]
    [AddComponentMenu("")]
    public class CameraLinearTarget: CameraTarget
    {
        [Inspect]
        [CreateDerived]
        public CameraTarget target;
        [Inspect]
        [CreateDerived]
        public CameraTarget lineReference;
        [Inspect]
        public Space space;
        [Inspect]
        public Vector3 offset = Vector3.zero;

        public override Vector3 GetPosition()
        {
            if(target == null || lineReference == null)
            {
                return Vector3.zero;
            }

            Vector3 direction = lineReference.GetOrientation() * Vector3.forward;
            Vector3 refPoint = lineReference.GetPosition();

            // Vector3.Project keeps only the part along direction. With the line along +Z through
            // the origin, a target at (3, 0, 7) maps to (0, 0, 7).
            Vector3 position = Vector3.Project(target.GetPosition() - refPoint, direction) + refPoint;

            if (space == Space.World)
            { 
                return position + offset;
            }
            else
            {
                // In local space the offset is rotated by GetOrientation, which builds its
                // rotation from this same offset read as Euler angles.
                return GetOrientation() * offset + position;
            }
        }

        /// <summary>
        /// The orientation is the same as the reference.
        /// Plus, an offset.
        /// </summary>
        /// <returns></returns>
        public override Quaternion GetOrientation()
        {
            return Quaternion.Euler(offset) * lineReference.GetOrientation();
        }
    }
}
