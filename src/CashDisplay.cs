/*
 * Binds QuantityDisplay to ScoreManager cash: Register subscribes to changes and draws the current
 * value immediately, and Unregister detaches the same handler.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Displays the cash amount.
/// </summary>
public sealed class CashDisplay : QuantityDisplay {
	#region Methods
	protected override void Register() {
		ScoreManager.OnCashChanged += OnQuantityChanged;

		Display(ScoreManager.Cash);
		}

	protected override void Unregister() {
		ScoreManager.OnCashChanged -= OnQuantityChanged;
		}
	#endregion
	}
