/*
 * Shows an integer quantity in a TextMeshPro label after a serialized prefix. The abstract base
 * subscribes in Awake and unsubscribes in OnDestroy through the Register and Unregister pair that
 * each subclass supplies. ItemQuantityDisplay follows an Item's OnQuantityChanged event and can
 * switch items at run time, while ScoreDisplay follows ScoreManager's static score event. On
 * subscribing, each subclass writes the current value at once, so the label is correct before any
 * change arrives.
 */
using I2.Loc;
using Inspector;
using TMPro;
using UnityEngine;

public sealed class ItemQuantityDisplay : QuantityDisplay {
    private bool      hasRegistered;

    private Item item;

    public Item Item {
        get {
            return this.item;
        }

        set {
            // The old item is unsubscribed before the swap, so the display does not keep listening
            // to the previous item.
            if (this.hasRegistered) {
                this.Unregister();
            }

            this.item = value;

            // Assigning null leaves the display unsubscribed and the label unchanged.
            if (this.item != null) {
                this.Register();
            }
        }
    }

    protected override void Register() {
        if (this.item != null) {
            this.item.OnQuantityChanged += this.OnQuantityChanged;
            this.hasRegistered           = true;

            this.Display(this.item.Quantity);
        }
    }

    protected override void Unregister() {
        if (this.item != null && this.hasRegistered) {
            this.item.OnQuantityChanged -= this.OnQuantityChanged;
        }
    }
}

public abstract class QuantityDisplay : MonoBehaviour {
    [Inspect]
    [SerializeField]
    protected TextMeshProUGUI quantityLabel;

    [SerializeField]
    private string prefix;

    protected string displayFormat = "#########";
    protected string nullValue     = "0";

    protected void Awake() {
        this.Register();
    }

    protected abstract void Register();

    protected void OnDestroy() {
        this.Unregister();
    }

    protected abstract void Unregister();

    /// <summary>
    /// A missing label makes change events a no-op instead of throwing.
    /// </summary>
    protected virtual void OnQuantityChanged(object sender, int value) {
        if (this.quantityLabel != null) {
            this.Display(value);
        }
    }

    /// <summary>
    /// Zero uses nullValue because the '#' pattern prints nothing for zero; with prefix "x", 1234
    /// shows "x1234" and 0 shows "x0".
    /// </summary>
    protected virtual void Display(int currency) {
        if (currency != 0)
            this.quantityLabel.text = this.prefix + currency.ToString(this.displayFormat);
        else
            this.quantityLabel.text = this.prefix + this.nullValue;
    }
}

public sealed class ScoreDisplay : QuantityDisplay {
    protected override void Register() {
        ScoreManager.OnScoreChanged += this.OnQuantityChanged;

        this.Display(ScoreManager.Score);
    }

    protected override void Unregister() {
        ScoreManager.OnScoreChanged -= this.OnQuantityChanged;
    }
}
