/*
 * Rotates the object about the negative Z axis by AngularVelocity degrees per second, independent
 * of frame rate.
 */
using UnityEngine;

public class Spin : MonoBehaviour
{
    public float AngularVelocity;

    private void Update()
    {
        transform.Rotate(Vector3.back, AngularVelocity * Time.deltaTime);
    }
}
