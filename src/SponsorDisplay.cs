/*
 * Exposes one inspector-assigned RawImage named icon, with no behavior.
 */
using I2.Loc;
using Inspector;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SponsorDisplay : MonoBehaviour {
	[Inspect, SerializeField]
	public RawImage icon;
}
