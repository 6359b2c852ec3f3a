using UnityEngine;

/// <summary>
/// A <see cref="Billboard"/> is an in-game advertisement space.
/// </summary>
public class Billboard : MonoBehaviour {
	/// <summary>
	/// Area that should have the rendered image within it.
	/// </summary>
	[SerializeField]
	private GameObject publicityArea = null;
	/// <summary>
	/// The expected size of a billboard
	/// </summary>
	[SerializeField]
	public Vector2 billboardSize = new Vector2(1121, 576);

	// use the script to set the size of the public area
	private void Awake() {
			// Requires publicityArea to carry a SpriteRenderer; the image content is requested
			// once, on Awake, at billboardSize.
			Manager<PublicityManager>.Instance.ShowIngameBillboardImageContent(publicityArea.GetComponent<SpriteRenderer>(), billboardSize);
	}
}
