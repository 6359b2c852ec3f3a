/*
 * Base Unity component that shows one item and keeps subclass setup paired with whichever item is
 * assigned. Assigning Item tears down the old setup, passes the new item to the optional quantity
 * display, and initializes only for a non-null item; Awake does the same for an inspector-set
 * item.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections;
using System.Collections.Generic;

using Inspector;
using UI;

public abstract class ItemDisplay : MonoBehaviour
{
    /// <summary>
    /// True between an Initialize and its matching Deinitialize, so each teardown undoes exactly
    /// one setup.
    /// </summary>
    private bool hasBeenInitialized = false;

    [Expandable(false)]
    [Restrict("GetAllItems")]
    [Inspect]
    [SerializeField]
    protected Item item;

    [Inspect]
    [SerializeField]
    protected ItemQuantityDisplay quantityDisplay;

    [Inspect]
    [SerializeField]
    protected RawImage icon;

    [Inspect]
    [SerializeField]
    protected UButton button;

    public Item Item
    {
        get
        {
            return item;
        }
        set
        {
            if(hasBeenInitialized)
            {
                // Runs while item still holds the old value, so subclasses can undo what they set
                // up for it.
                Deinitialize();
                hasBeenInitialized = false;
            }

            item = value;

            if(quantityDisplay != null)
            {
                quantityDisplay.Item = item;
            }

            // Assigning null clears the quantity display but leaves the component uninitialized.
            if(item != null)
            {
                Initialize();
                hasBeenInitialized = true;
            }
        }
    }

    /// <summary>
    /// Supplies the choices offered by the Restrict attribute on item.
    /// </summary>
    private IList GetAllItems() { return InventoryManager.AllItems; }

    protected abstract void Initialize();
    protected abstract void Deinitialize();

    private void Awake()
    {
        if(item != null)
        {
            if(quantityDisplay != null)
            {
                quantityDisplay.Item = Item;
            }

            Initialize();
            hasBeenInitialized = true;
        }
    }

    private void OnDestroy()
    {
        // Skips teardown when no item was ever initialized.
        if(hasBeenInitialized)
        {
            Deinitialize();
        }
    }
}
