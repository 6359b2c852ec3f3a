/*
 * Binds QuantityDisplay to ScoreManager's gacha tokens: Register subscribes and draws the present
 * count, and Unregister detaches the handler.
 */
using UnityEngine;
using UnityEngine.UI;

public sealed class GachaTokenDisplay : QuantityDisplay {
	#region Methods
	protected override void Register() {
		ScoreManager.OnGachaTokenChanged += OnQuantityChanged;

		Display(ScoreManager.GachaToken);
		}

	protected override void Unregister() {
		ScoreManager.OnGachaTokenChanged -= OnQuantityChanged;
		}
	#endregion
}
