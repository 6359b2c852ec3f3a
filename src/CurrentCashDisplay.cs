/*
 * Binds QuantityDisplay to ScoreManager's current cash: Register subscribes and draws the present
 * value, and Unregister detaches the handler.
 */
using UnityEngine;
using UnityEngine.UI;

public sealed class CurrentCashDisplay : QuantityDisplay {
	#region Methods
	protected override void Register() {
		ScoreManager.OnCurrentCashChanged += OnQuantityChanged;

		Display(ScoreManager.CurrentCash);
		}

	protected override void Unregister() {
		ScoreManager.OnCurrentCashChanged -= OnQuantityChanged;
		}
	#endregion
}
