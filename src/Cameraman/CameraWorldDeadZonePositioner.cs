/*
 * Follows a target but holds the camera still while the dead-zone target turns sharply, then
 * releases it once that target has moved far enough. Each frame compares the direction from the
 * dead-zone point to its last recorded position with the previous direction. A turn larger than
 * angle freezes the camera at its last position. Init seeds the recorded position and clears the
 * state.
 */
using UnityEngine;
using Inspector;
using Cameraman;

namespace Cameraman
{
    [Descriptor(Name = "World Dead Zone Positioner", Description = "Follow a target with a 3D Dead Zone around it.")]
    [AddComponentMenu("")]
    public class CameraWorldDeadZonePositioner: CameraPositioner
    {
        [Inspect]
        [CreateDerived]
        public CameraTarget target;
        [CreateDerived]
        [Inspect]
        public CameraTarget deadZoneTarget;
        [Inspect]
        public float angle = 45;
        [Inspect]
        public float distance = 5;
        [Inspect]
        public float reachTime = 0.25f;

        [ReadOnly]
        [Inspect]
        bool dead = false;

        /// <summary>
        /// Remaining blend time; while it is positive, the camera eases from its current position
        /// toward the target.
        /// </summary>
        float timer;
        Vector3 deadPosition;
        Vector3 previousPosition;
        Vector3 previousDirection;

        public override void Init()
        {
            if (target != null)
            {
                previousPosition = target.GetPosition();
            }
            previousDirection = Vector3.zero;
            dead = false;
        }

        public override CameraTransform Process(CameraTransform transform)
        {
            if(target == null || deadZoneTarget == null)
            {
                return transform;
            }

            Vector3 newPosition = target.GetPosition();
            Vector3 deadPoint = deadZoneTarget.GetPosition();
            Vector3 direction;

            // Movements under 0.01 units keep the previous direction and leave the held state as
            // it was.
            if (Vector3.Distance(deadPoint, previousPosition) > 0.01f)
            {
                direction = (previousPosition - deadPoint).normalized;
                if (Vector3.Angle(direction, previousDirection) > angle)
                {
                    dead = true;
                }
                else
                {
                    dead = false;
                }
            }
            else
            {
                direction = previousDirection;
            }

            // Once the dead-zone point is more than distance away from its recorded position, the
            // hold ends and a reachTime blend begins.
            if (dead && Vector3.Distance(deadPoint, previousPosition) > distance)
            {
                timer = reachTime;
                dead = false;
            }

            if (dead)
            {
                transform.position = deadPosition;
            }
            else
            {
                timer -= Time.deltaTime;

                if(timer > 0)
                {
                    // For example, with reachTime 0.25 and 0.2 left, the camera moves 20% of the
                    // way to the target this frame.
                    newPosition = Vector3.Lerp(transform.position, newPosition, 1 - timer / reachTime);
                }

                deadPosition = newPosition;
                transform.position = newPosition;
                // These are updated only while not held, so during a hold the distance check
                // measures from where the hold began.
                previousPosition = deadPoint;
                previousDirection = direction;
            }
            return transform;
        }
    }
}
