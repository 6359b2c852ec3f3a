/*
 * Holds an item's shop and default data plus its runtime quantity and unlock state, which Load
 * fills. Setting Quantity raises both the quantity and the availability events, and setting
 * Unlocked raises only availability. Both fire even when the value does not change. IsAvailable
 * also honours the debug unlock-all switch, while IsOutOfStock looks only at quantity, so zero or
 * below counts as out of stock.
 */
using UnityEngine;

/// <summary>
/// An inventory item; its quantity and unlock come from the save or its defaults.
/// </summary>
public class Item : ScriptableObject {
    public event IntEventHandler OnQuantityChanged;
    public event GenericEventHandler OnAvailabilityChanged;

    public EItem ItemType;
    public string Title;
    public Texture Icon;
    public Texture IconActive;
    public int Price;
    public int DefaultQuantity;
    public bool UnlockedByDefault;
    public bool isSponsored;
    public bool AllowSponsorRefill;
    [SerializeField]
    private ItemPower power = new ItemPower();

    private int quantity;
    private bool unlocked;

    public ItemPower Power {
        get {
            // The back-reference is set on every read, so code given Power finds this item through
            // it, even on a fresh or copied asset.
            this.power.item = this;
            return this.power;
        }
    }

    public int Quantity {
        get { return this.quantity; }
        set {
            this.quantity = value;
            if (this.OnQuantityChanged != null) {
                this.OnQuantityChanged(this, this.quantity);
            }
            if (this.OnAvailabilityChanged != null) {
                this.OnAvailabilityChanged();
            }
        }
    }

    public bool Unlocked {
        get { return this.unlocked; }
        set {
            this.unlocked = value;
            if (this.OnAvailabilityChanged != null) {
                this.OnAvailabilityChanged();
            }
        }
    }

    public void Load(int quantity, bool unlocked) {
        // Load raises the availability event twice, once per setter, and the quantity event once.
        this.Quantity = quantity;
        this.Unlocked = unlocked;
    }

    public bool IsAvailable() {
        return this.unlocked || Manager<DebugManager>.Instance.UnlockAllItems;
    }

    public bool IsOutOfStock() {
        return this.quantity <= 0;
    }
}
