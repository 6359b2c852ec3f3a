using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// What using an item does: once activated it stays in use for its duration, then ends by itself.
/// </summary>
[Serializable]
public class ItemPower {
    public event GenericEventHandler OnAvailabilityChanged;
    public event GenericEventHandler OnItemUsageConfirmed;

    public float duration = 5.0f;
    public bool cancelable;
    public bool persistOnNearDeath;

    [NonSerialized]
    internal Item item;
    private Coroutine running;

    public bool InUse { get; private set; }

    public bool IsAvailable {
        get { return this.item.IsAvailable(); }
    }

    public bool IsCancelable {
        get { return this.cancelable; }
    }

    public void Initialize() {
        this.InUse = false;
    }

    public void Deinitialize() {
        this.Deactivate();
    }

    /// <summary>
    /// Puts the power in use and confirms the use, which consumes one item. The magnet draws the
    /// level's money.
    /// </summary>
    public void Activate() {
        if (this.InUse) {
            return;
        }
        this.SetInUse(true);
        if (this.item.ItemType == EItem.MAGNET) {
            foreach (Money money in LevelGenerator.Instance.GetComponentsInChildren<Money>()) {
                money.ActivateMagnet();
            }
        }
        if (this.OnItemUsageConfirmed != null) {
            this.OnItemUsageConfirmed();
        }
        this.running = Universe.Instance.StartCoroutine(this.EndAfterDuration());
    }

    public void Cancel() {
        if (this.IsCancelable) {
            this.Deactivate();
        }
    }

    public void Deactivate() {
        if (!this.InUse) {
            return;
        }
        if (this.running != null) {
            Universe.Instance.StopCoroutine(this.running);
        }
        this.SetInUse(false);
    }

    private IEnumerator EndAfterDuration() {
        yield return new WaitForSeconds(this.duration);
        this.running = null;
        this.Deactivate();
    }

    private void SetInUse(bool inUse) {
        this.InUse = inUse;
        if (this.OnAvailabilityChanged != null) {
            this.OnAvailabilityChanged();
        }
    }
}
