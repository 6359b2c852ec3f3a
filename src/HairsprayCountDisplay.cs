/*
 * Shows the quantity of the EItem.JETPACK inventory item, subscribing to that item's quantity
 * event and drawing its count at once; InventoryManager must already hold that item.
 */
using UnityEngine;
using UnityEngine.UI;

public class HairsprayCountDisplay : QuantityDisplay {
	#region Methods
	protected override void Register() {
		Manager<InventoryManager>.Instance.GetItem(EItem.JETPACK).OnQuantityChanged += OnQuantityChanged;

		Display(Manager<InventoryManager>.Instance.GetItem(EItem.JETPACK).Quantity);
		}

	protected override void Unregister() {
		Manager<InventoryManager>.Instance.GetItem(EItem.JETPACK).OnQuantityChanged -= OnQuantityChanged;
		}
	#endregion
}
