/*
 * Places the camera so the frame targets fit horizontally in view along a direction given by
 * another target. It averages the targets' positions and projects each one onto a plane through
 * that average, facing the view direction. It then measures their extent in camera-aligned axes
 * and backs the camera away from the extent's midpoint until the field of view covers it, plus a
 * fixed offset. Only the position is written; the incoming field of view is read.
 */
using UnityEngine;
using Inspector;
using Cameraman;

namespace Cameraman
{
    [Descriptor(Name = "Frame Positioner", Description = "The camera moves out to frame all targets.")]
    [AddComponentMenu("")]
    public class CameraFramePositioner : CameraPositioner
    {
        [Inspect]
        [CreateDerived]
        public CameraTarget[] frameTargets;

        [CreateDerived]
        [Inspect]
        public CameraTarget direction;
        [Inspect]
        public float offset = 5;

        public override CameraTransform Process(CameraTransform transform)
        {
            // Without frame targets or a direction, the transform is returned unchanged.
            if (frameTargets == null || frameTargets.Length == 0 || direction == null)
            {
                return transform;
            }

            Vector3 center = Vector3.zero;
            for (int i = 0; i < frameTargets.Length; i++)
            {
                center += frameTargets[i].GetPosition();
            }
            center /= frameTargets.Length;

            Quaternion cameraOrient = direction.GetOrientation();
            Quaternion revCamOrient = Quaternion.Inverse(cameraOrient);

            Vector3 cameraDirection = cameraOrient * Vector3.forward;
            Vector3 xAxis = Vector3.Cross(Vector3.up, cameraDirection);
            Vector3 yAxis = Vector3.Cross(xAxis, cameraDirection);

            float minX = float.MaxValue;
            float maxX = float.MinValue;
            float minY = float.MaxValue;
            float maxY = float.MinValue;
            for (int i = 0; i < frameTargets.Length; i++)
            {
                // Rotating by the inverse orientation expresses the projected point in
                // camera-aligned axes, so x and y are its horizontal and vertical coordinates.
                Vector3 position = revCamOrient * Math3D.PointPlaneProjection(center, center + xAxis, center + yAxis, frameTargets[i].GetPosition());

                if (minX > position.x)
                {
                    minX = position.x;
                }

                if (maxX < position.x)
                {
                    maxX = position.x;
                }

                if (minY > position.y)
                {
                    minY = position.y;
                }

                if (maxY < position.y)
                {
                    maxY = position.y;
                }
            }

            // Only the horizontal extent sets the distance, using the larger of |minX| and |maxX|.
            // The vertical extent only shifts the midpoint.
            float dist;
            if (Mathf.Abs(minX) > Mathf.Abs(maxX))
            {
                dist = Mathf.Abs(minX);
            }
            else
            {
                dist = Mathf.Abs(maxX);
            }

            // Midpoint of the extent, rotated back to world axes, with its depth set to 0.
            Vector3 center2 = cameraOrient * new Vector3((minX + maxX) * 0.5f, (minY + maxY) * 0.5f, 0);

            // Half-width divided by the tangent of half the field of view gives the distance at
            // which that width fills the view. With dist 5 and a 60 degree field of view, 5 /
            // tan(30°) ≈ 8.66, and an offset of 5 puts the camera about 13.66 units back from
            // center2.
            transform.position = center2 - cameraDirection * (dist / Mathf.Tan(transform.fieldOfView * 0.5f * Mathf.Deg2Rad) + offset);

            return transform;
        }
    }
}
