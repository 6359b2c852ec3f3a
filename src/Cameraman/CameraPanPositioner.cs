/*
 * Pans the camera across a plane while the mouse sits within edgeSize pixels of a screen edge. The
 * offset it builds up is rotated by one target's orientation and added to another target's
 * position.
 */
using UnityEngine;
using Inspector;
using Cameraman;

namespace Cameraman
{
    [Descriptor(Name = "Pan Positioner", Description = "A camera controlled by mouse near edges of screen.")]
    [AddComponentMenu("")]
    public class CameraPanPositioner: CameraPositioner
    {
        [Inspect]
        [CreateDerived]
        public CameraTarget planarPosition;
        [CreateDerived]
        [Inspect]
        public CameraTarget planarDirection;
        [Inspect]
        public float edgeSize = 50;
        [Inspect]
        public float speed = 1;

        /// <summary>
        /// Kept across frames, so the pan stays in place after the mouse leaves the edge.
        /// </summary>
        Vector3 offset = Vector3.zero;

        public override CameraTransform Process(CameraTransform transform)
        {
            if(planarPosition == null || planarDirection == null)
            {
                return transform;
            }

            Vector3 mpos = Input.mousePosition;

            if(mpos.x < edgeSize)
            {
                // Speed grows with how far the mouse is into the edge band. With edgeSize 50 and
                // the mouse at x = 10, the factor is (50 - 10) / 50 = 0.8, times speed and the
                // frame time.
                offset.x -= (edgeSize - mpos.x) / edgeSize * speed * Time.deltaTime;
            }

            if(mpos.y < edgeSize)
            {
                offset.y -= (edgeSize - mpos.y) / edgeSize * speed * Time.deltaTime;
            }

            float maxx = Screen.width - edgeSize;
            if(mpos.x > maxx)
            {
                offset.x += (mpos.x - maxx) / edgeSize * speed * Time.deltaTime;
            }

            float maxy = Screen.height - edgeSize;
            if(mpos.y > Screen.height - edgeSize)
            {
                offset.y += (mpos.y - maxy) / edgeSize * speed * Time.deltaTime;
            }

            transform.position = planarDirection.GetOrientation() * offset + planarPosition.GetPosition();
            return transform;
        }
    }
}
