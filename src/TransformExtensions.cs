/*
 * Extension methods that set a transform's local position to zero, local rotation to identity and
 * local scale to one, all relative to its parent.
 */
using UnityEngine;

public static class TransformExtensions {
    public static void ResetLocalPosition(this Transform transform) {
        transform.localPosition = Vector3.zero;
    }

    public static void ResetLocalRotation(this Transform transform) {
        transform.localRotation = Quaternion.identity;
    }

    public static void ResetLocalScale(this Transform transform) {
        transform.localScale = Vector3.one;
    }
}
