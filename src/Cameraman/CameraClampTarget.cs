/*
 * Wraps another target and limits each selected axis of its position and Euler orientation to a
 * min..max range. The axis flag set drives the HasX, HasY and HasZ checks during evaluation.
 * Through the Inspect attributes, it also decides which range fields are shown. With no inner
 * target, the result is the origin and the identity rotation.
 */
using UnityEngine;
using Inspector;

namespace Cameraman
{
    [AddComponentMenu("")]
    [Descriptor(Name = "Clamp Target")]
    public class CameraClampTarget: CameraTarget
    {
        [CreateDerived]
        [Inspect]
        public CameraTarget target;
        /// <summary>
        /// An axis left out of this flag set passes through unclamped, and its min and max fields
        /// are ignored.
        /// </summary>
        [Inspect]
        [Enum(true)]
        public Axis axis;
        /// <summary>
        /// The same min and max pairs are world units in GetPosition and degrees in GetOrientation.
        /// </summary>
        [Inspect("HasX")]
        public float minX;
        [Inspect("HasX")]
        public float maxX;
        [Inspect("HasY")]
        public float minY;
        [Inspect("HasY")]
        public float maxY;
        [Inspect("HasZ")]
        public float minZ;
        [Inspect("HasZ")]
        public float maxZ;

        /// <summary>
        /// When true, there is an X-Axis constraint.
        /// </summary>
        /// <returns></returns>
        public bool HasX()
        {
            return (axis & Axis.X) == Axis.X;
        }

        /// <summary>
        /// When true, there is an Y-Axis constraint.
        /// </summary>
        /// <returns></returns>
        public bool HasY()
        {
            return (axis & Axis.Y) == Axis.Y;
        }

        /// <summary>
        /// When true, there is an Z-Axis constraint.
        /// </summary>
        /// <returns></returns>
        public bool HasZ()
        {
            return (axis & Axis.Z) == Axis.Z;
        }

        public override Vector3 GetPosition()
        {
            if(target == null)
            {
                return Vector3.zero;
            }

            Vector3 output = target.GetPosition();

            if (HasX())
            {
                // Setting minX equal to maxX pins x to that value.
                output.x = Mathf.Clamp(output.x, minX, maxX);
            }

            if (HasY())
            {
                output.y = Mathf.Clamp(output.y, minY, maxY);
            }

            if (HasZ())
            {
                output.z = Mathf.Clamp(output.z, minZ, maxZ);
            }

            return output;
        }

        public override Quaternion GetOrientation()
        {
            if (target == null)
            {
                return Quaternion.identity;
            }

            // eulerAngles are reported in 0..360; each angle is read from -180 to 180 before its
            // clamp, so a tilt of -5 degrees (355) stays -5 within -10..10.
            Vector3 output = target.GetOrientation().eulerAngles;

            if (HasX())
            {
                // For example, 350 becomes -10, and with a range of 0..30 it is clamped to 0.
                output.x = Mathf.Clamp(Mathf.DeltaAngle(0, output.x), minX, maxX);
            }

            if (HasY())
            {
                output.y = Mathf.Clamp(Mathf.DeltaAngle(0, output.y), minY, maxY);
            }

            if (HasZ())
            {
                output.z = Mathf.Clamp(Mathf.DeltaAngle(0, output.z), minZ, maxZ);
            }

            // Unselected angles stay in 0..360 form, which Quaternion.Euler accepts just as well.
            return Quaternion.Euler(output);
        }
    }
}
