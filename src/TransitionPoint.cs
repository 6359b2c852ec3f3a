using UnityEngine;

/// <summary>
/// A passage between two modules.
/// </summary>
public class TransitionPoint : MonoBehaviour
{
}
