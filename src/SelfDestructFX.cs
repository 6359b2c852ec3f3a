using UnityEngine;

/// <summary>
/// Destroys its object once its particle system has stopped playing.
/// </summary>
public class SelfDestructFX : MonoBehaviour
{
    void Update()
    {
        if (!GetComponentInChildren<ParticleSystem>().IsAlive())
        {
            Destroy(gameObject);
        }
    }
}
