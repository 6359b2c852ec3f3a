/*
 * Builds a camera target whose position and orientation are put together axis by axis from up to
 * three other targets. Each target supplies only the axes that its flag value selects. GetPosition
 * and GetOrientation both start from zero and pass each non-null target through Assign in the
 * order A, B, C, so when two targets select the same axis the later one wins.
 */
using UnityEngine;
using Inspector;
using Cameraman;

namespace Cameraman
{
    [Descriptor(Name = "Axis Splitter Target")]
    [AddComponentMenu("")]
    public class CameraAxisSplitterTarget: CameraTarget
    {
        [SerializeField]
        [Inspect]
        [CreateDerived]
        CameraTarget targetA;
        /// <summary>
        /// Axis is read as a flag set, so target A can supply any combination of X, Y and Z.
        /// </summary>
        [Inspect]
        [Enum(true)]
        [Descriptor(Name = "Target A Axis")]
        [SerializeField]
        Axis targetAAxis;

        [SerializeField]
        [CreateDerived]
        [Inspect]
        CameraTarget targetB;
        [Inspect]
        [SerializeField]
        [Descriptor(Name = "Target B Axis")]
        [Enum(true)]
        Axis targetBAxis;

        [SerializeField]
        [CreateDerived]
        [Inspect]
        CameraTarget targetC;
        [Inspect]
        [SerializeField]
        [Descriptor(Name = "Target C Axis")]
        [Enum(true)]
        Axis targetCAxis;

        public override Vector3 GetPosition()
        {
            // Axes that no target selects stay at zero. For example, with only A set to X and B
            // set to Y, z is always 0, whatever the targets' z values.
            Vector3 output = Vector3.zero;

            if (targetA != null)
            {
                Assign(targetAAxis, ref output, targetA.GetPosition());
            }

            if (targetB != null)
            {
                Assign(targetBAxis, ref output, targetB.GetPosition());
            }

            if (targetC != null)
            {
                Assign(targetCAxis, ref output, targetC.GetPosition());
            }

            return output;
        }

        /// <summary>
        /// Overwrites only the components of output whose flag is set in axis, and leaves the rest
        /// as earlier calls set them.
        /// </summary>
        void Assign(Axis axis, ref Vector3 output, Vector3 input)
        {
            if((axis & Axis.X) == Axis.X)
            {
                output.x = input.x;
            }

            if ((axis & Axis.Y) == Axis.Y)
            {
                output.y = input.y;
            }

            if ((axis & Axis.Z) == Axis.Z)
            {
                output.z = input.z;
            }
        }

        public override Quaternion GetOrientation()
        {
            // Angles from eulerAngles lie in 0..360 and are mixed per component before
            // Quaternion.Euler rebuilds the rotation.
            Vector3 angles = Vector3.zero;

            if (targetA != null)
            {
                Assign(targetAAxis, ref angles, targetA.GetOrientation().eulerAngles);
            }

            if (targetB != null)
            {
                Assign(targetBAxis, ref angles, targetB.GetOrientation().eulerAngles);
            }

            if (targetC != null)
            {
                Assign(targetCAxis, ref angles, targetC.GetOrientation().eulerAngles);
            }

            return Quaternion.Euler(angles);
        }
    }
}
