/*
 * Each frame packs the camera's position, rotation and field of view into a CameraTransform, lets
 * the positioner return the next one, and writes all three back; with no positioner the camera is
 * left alone. Start initializes only the positioner set at start. One assigned later must be
 * initialized by whoever assigns it, as CameraTransitionContext.Transition does.
 */
using UnityEngine;

namespace Cameraman
{
    /// <summary>
    /// Each frame, moves its camera where its positioner says.
    /// </summary>
    [RequireComponent(typeof(Camera))]
    public class CameraBehaviour : MonoBehaviour
    {
        public CameraPositioner positioner;

        void Start()
        {
            if (positioner != null)
            {
                positioner.Init();
            }
        }

        void Update()
        {
            if (positioner == null)
            {
                return;
            }

            Camera camera = GetComponent<Camera>();
            CameraTransform current = new CameraTransform { position = transform.position, rotation = transform.rotation, fieldOfView = camera.fieldOfView };
            CameraTransform next = positioner.Process(current);
            transform.position = next.position;
            transform.rotation = next.rotation;
            camera.fieldOfView = next.fieldOfView;
        }
    }
}
