/*
 * Singleton holding Inspector-set colors and an alpha value that other scripts read for greyed-out
 * and faded UI.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorManager : Manager<ColorManager> {
	[SerializeField]
	public Color alphaedOut;
	[SerializeField]
	public Color greyedOut;
	[SerializeField]
	public Color greyedOutItemIcon;
	[SerializeField]
	public Color greyedOutItemBackground;
	[SerializeField]
	public float alphaedValue;
}
