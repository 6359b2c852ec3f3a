using UnityEngine;
using Inspector;
using Cameraman;

namespace Cameraman
{
    /// <summary>
    /// The input positioner let the user controls the camera using the mouse.
    /// </summary>
    [Descriptor(Name = "Input Positioner", Description = "A camera controlled by inputs.")]
    [AddComponentMenu("")]
    public class CameraInputPositioner: CameraPositioner
    {
        [Inspect]
        [CreateDerived]
        public CameraTarget target;
        [SerializeField]
        private float xAxisSpeed = 5;
        [SerializeField]
        private float yAxisSpeed = 5;
        [SerializeField]
        private float minimumAngle = -75;
        [SerializeField]
        private float maximumAngle = 75;
        [SerializeField]
        private float distance = 4;
        [Inspect]
        public Vector3 defaultOrientation = new Vector3(180, 60, 0);

        Quaternion orientation = Quaternion.identity;

        /// <summary>
        /// The horizontal speed of the camera.
        /// </summary>
        [Inspect]
        public float XAxisSpeed
        {
            get { return xAxisSpeed; }
            set { xAxisSpeed = Mathf.Clamp(value, 0, float.MaxValue); }
        }

        /// <summary>
        /// The vertical speed of the camera.
        /// </summary>
        [Inspect]
        public float YAxisSpeed
        {
            get { return yAxisSpeed; }
            set { yAxisSpeed = Mathf.Clamp(value, 0, float.MaxValue); }
        }

        /// <summary>
        /// Minimum angle of the camera on the X-axis.
        /// </summary>
        [Inspect]
        public float MinimumAngle
        {
            get { return minimumAngle; }
            // The lower bound stays between -90 and the current maximum, so the pair never
            // crosses. When widening both, set the maximum first.
            set { minimumAngle = Mathf.Clamp(value, -90, maximumAngle); }
        }

        /// <summary>
        /// Maximum angle of the camera on the X-axis.
        /// </summary>
        [Inspect]
        public float MaximumAngle
        {
            get { return maximumAngle; }
            set { maximumAngle = Mathf.Clamp(value, minimumAngle, 90); }
        }

        /// <summary>
        /// The distance of the camera from the target.
        /// The distance is constant.
        /// </summary>
        [Inspect]
        public float Distance
        {
            get { return distance; }
            // Distance cannot go negative; the same zero floor applies to both speeds.
            set { distance = Mathf.Clamp(value, 0, float.MaxValue); }
        }

        /// <summary>
        /// Resets the accumulated orbit to defaultOrientation, read as Euler angles in degrees.
        /// </summary>
        public override void Init()
        {
            orientation = Quaternion.Euler(defaultOrientation);
        }

        /// <summary>
        /// Orbits at a fixed distance around target, which must be set. The orbit is applied inside
        /// target's own orientation.
        /// </summary>
        public override CameraTransform Process(CameraTransform transform)
        {
            // Mouse deltas accumulate every frame: vertical motion pitches about X and horizontal
            // motion yaws about Y. Multiplying on the right turns about the current orbit's own
            // axes.
            orientation *= Quaternion.Euler(Input.GetAxis("Mouse Y") * yAxisSpeed, Input.GetAxis("Mouse X") * xAxisSpeed, 0);
            // The pitch, read from -180 to 180, stays between the minimum and maximum angles.
            Vector3 euler = orientation.eulerAngles;
            euler.x = Mathf.Clamp(Mathf.DeltaAngle(0, euler.x), minimumAngle, maximumAngle);
            orientation = Quaternion.Euler(euler);

            transform.position = target.GetOrientation() * orientation * (Vector3.forward * distance) + target.GetPosition();
            return transform;
        }
    }
}
