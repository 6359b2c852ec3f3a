/*
 * Relays an animation-end call to its subscribers, passing this GameObject.
 */
using UnityEngine;

public class Spray : MonoBehaviour
{
	[HideInInspector]
	public SenderEventHandler OnAnimationEnd;

	public void TriggerAnimationEnd()
	{
		if (OnAnimationEnd != null)
		{
			OnAnimationEnd(gameObject);
		}
	}
}
