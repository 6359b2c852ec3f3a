using Inspector;
using System;
using System.Collections.Generic;
using System.Linq;
using UI;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The manager holding and activating all available items.
/// </summary>
public class InventoryManager : Manager<InventoryManager> {
    #region Events
    /// <summary>
    /// Raised after every LoadItems, whether the data came from a save or from defaults.
    /// </summary>
    public static event GenericEventHandler OnItemsLoaded;
    #endregion

    #region Fields
    [SerializeField]
    private string SAVED_ITEMS_KEY = "SAVED_ITEMS";
    [SerializeField]
    private static string ITEMS_PATH = "Items/Definitions/";

    /// <summary>
    /// Static cache shared by all instances and loaded from Resources on first access.
    /// </summary>
    private static Item[] allItems = null;
    #endregion
    public static Item[] AllItems {
        get {
            if (allItems == null) {
                // Loads every Item asset under the folder once; the same array is returned after
                // that.
                allItems = Resources.LoadAll<Item>(ITEMS_PATH);
            }
            return allItems;
        }
    }

    private void Awake() {
        // Items load each time a profile loads, so every profile gets its own quantities.
        Preference.OnProfileLoaded += LoadItems;
    }


    /// <summary>
    /// Gets an item according to its type.
    /// </summary>
    /// <param name="itemType"><see cref="EItem"/>: value to look for.</param>
    public Item GetItem(EItem itemType) {
        // SingleOrDefault returns null when no item matches and throws if two definitions share a
        // type.
        return AllItems.ToList().Where(x => x.ItemType == itemType).SingleOrDefault();
        }

    /// <summary>
    /// Loads items from disk.
    /// </summary>
    public void LoadItems() {
        // Loads item definitions
        Item[] allItems = AllItems;

        // Then checks for a save
        if (Preference.ActiveProfile.HasKey(SAVED_ITEMS_KEY)) {

            // Creates a dictionary to find items by their enum name
            Dictionary<string, Item> allItemsDictionary = new Dictionary<string, Item>();
            for (int i = 0; i < allItems.Length; i++) {
                // Keys are the enum names, matching the keys SaveItems writes; Add throws on a
                // duplicate item type.
                allItemsDictionary.Add(allItems[i].ItemType.ToString(), allItems[i]);
            }

            // Loads save data
            var savedItemsDictionary = Preference.ActiveProfile.GetValue<Dictionary<string, ItemSaveData>>(SAVED_ITEMS_KEY);
            // A stored key whose value is null ends the method early, so OnItemsLoaded is not
            // raised.
            if (savedItemsDictionary == null)
                return;

            // Iterates to update values
            foreach (KeyValuePair<string, ItemSaveData> pair in savedItemsDictionary) {
                Item item;
                // Saved entries with no matching definition, such as renamed enum values, are
                // ignored.
                if (allItemsDictionary.TryGetValue(pair.Key, out item))
                    item.Load(pair.Value.quantity, pair.Value.unlocked);
            }
        }
        else {
            // No save => unlock default items
            for (int i = 0; i < allItems.Length; i++) {
                Item item = allItems[i];
                // The others load locked, from their defaults too, not from an earlier profile's values.
                item.Load(item.DefaultQuantity, item.UnlockedByDefault);
            }
            SaveItems();
        }

        if (OnItemsLoaded != null)
            OnItemsLoaded();
    }

    /// <summary>
    /// Deactivates all active items.
    /// </summary>
    public void DeactivateAllItems() {
        for (int i = 0; i < AllItems.Length; i++) {
            Item item = AllItems[i];
            if (item.Power != null)
                item.Power.Deactivate();
        }
    }

    /// <summary>
    /// Saves items
    /// </summary>
    public void SaveItems() {
        // Without an active profile nothing is written.
        if (Preference.ActiveProfile != null) {
            Item[] allItems = AllItems;
            Dictionary<string, ItemSaveData> saveData = new Dictionary<string, ItemSaveData>();
            for (int i = 0; i < allItems.Length; i++) {
                Item item = allItems[i];
                var itemSaveData = new ItemSaveData(item.Quantity, item.Unlocked);
                // Every item is stored, locked ones too, keyed by enum name.
                saveData.Add(allItems[i].ItemType.ToString(), itemSaveData);
            }
            Preference.ActiveProfile.SetValue(SAVED_ITEMS_KEY, saveData);
        }
    }

    [Serializable]
    private class ItemSaveData {
        #region Fields
        public int quantity;
        public bool unlocked;
        #endregion

        #region Constructors
        /// <summary>
        /// Parameterless constructor for the serializer.
        /// </summary>
        public ItemSaveData() {
        }

        public ItemSaveData(int quantity, bool unlocked) {
            this.quantity = quantity;
            this.unlocked = unlocked;
        }
        #endregion
    }

    /// <summary>
    /// Resets quantities only; unlocked state is kept. The result is saved right away.
    /// </summary>
    public void ResetToDefaultValues() {
        for (int i = 0; i < AllItems.Length; i++) {
            AllItems[i].Quantity = AllItems[i].DefaultQuantity;
        }
        SaveItems();
    }

    }
