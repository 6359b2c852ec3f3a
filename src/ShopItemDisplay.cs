/*
 * Drives a shop tile for one item. Initialize subscribes to the item's quantity changes, writes
 * the price, sets the locked, unlocked, out-of-stock and sponsor visuals, and wires the button.
 * Deinitialize removes the quantity subscription. A quantity change, treated as a purchase,
 * refreshes the tile and fires the AddFX animator trigger. Clicking opens the powerup info prompt
 * for the item, and the tile refreshes when that prompt closes.
 */
using App.Views;
using UnityEngine;
using UnityEngine.UI;

public sealed class ShopItemDisplay : ItemDisplay {
    [SerializeField]
    private Animator       animator;
    [SerializeField]
    private GameObject     lockedState;
    [SerializeField]
    private GameObject     unlockedState;
    [SerializeField]
    private GameObject     outOfStockState;
    [SerializeField]
    private SponsorDisplay sponsorDisplay;
    [SerializeField]
    private TMPro.TextMeshProUGUI priceText;

    [SerializeField]
    private Sprite returnForFillTexture;

    protected override void Deinitialize() {
        this.item.OnQuantityChanged -= this.OnPurchased;
    }

    protected override void Initialize() {
		// When a sponsor is available, the out-of-stock state shows the return-for-fill sprite
		// instead of its own image.
		if (Manager<PublicityManager>.Instance.HasSponsor())
        {
			this.outOfStockState.GetComponent<Image>().sprite = this.returnForFillTexture;
		}
        this.item.OnQuantityChanged += this.OnPurchased;

        if (priceText != null) {
            this.priceText.text = item.Price.ToString();
        }

        this.refreshState();

        // The closed-view handler is added on each click, once; it refreshes the tile after the
        // prompt closes.
        this.button.onClick.AddListener(delegate {
            // Removing before adding keeps at most one subscription, however many clicks happen.
            UI.UIManager.OnClosedView -= OnReturnFromPowerupInfoPrompt;
            UI.UIManager.OnClosedView += OnReturnFromPowerupInfoPrompt;
            // Hands the item to the prompt type through a static field before the view opens.
            PowerupInfoPrompt.ItemToPurchase = this.item;
            UI.UIManager.ShowView<PowerupInfoPrompt>(UI.ViewLayers.Prompt, null);
        });
    }

    private void OnPurchased(object sender, int newQuantity) {
        this.refreshState();
        this.animator.SetTrigger("AddFX");
    }

    private void OnReturnFromPowerupInfoPrompt(UI.IView view, UI.IViewInfo viewInfo) {
        // Unity's overloaded == reports a destroyed component as null, so a destroyed tile removes
        // itself from the static event that outlives it.
        if (this == null) {
            UI.UIManager.OnClosedView -= OnReturnFromPowerupInfoPrompt;
            return;
        }

        // Closing any other view leaves the tile as it is.
        if (view is PowerupInfoPrompt) {
            this.refreshState();
        }
    }

    private void refreshState() {
        if (this.outOfStockState != null) {
            // Out-of-stock shows only for unlocked items, so a locked item displays just its
            // locked state.
            this.outOfStockState.SetActive(this.item.IsOutOfStock() && this.item.Unlocked);
        }

        if (this.unlockedState != null) {
            this.unlockedState.SetActive(this.item.Unlocked);
        }

        if (this.lockedState != null) {
            this.lockedState.SetActive(!this.item.Unlocked);
        }

        if (this.sponsorDisplay != null) {
            this.sponsorDisplay.gameObject.SetActive(item.isSponsored);
        }

        // Interactivity follows availability alone, but the icon greys out when the item is
        // unavailable or out of stock; an available, out-of-stock item stays clickable yet grey.
        this.button.Interactable = this.item.IsAvailable();
        this.icon.color          = this.item.IsAvailable() && !this.item.IsOutOfStock() ? Color.white : Manager<ColorManager>.Instance.greyedOut;
    }
}
