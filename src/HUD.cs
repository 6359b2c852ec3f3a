using UI;
using UnityEngine;

/// <summary>
/// The in-game display: the rescued citizens' slots and the inventory panel.
/// </summary>
public class HUD : View {
    [SerializeField]
    private GameObject content = null;
    [SerializeField]
    private GameObject inventory = null;
    [SerializeField]
    private GameObject[] citizenSlots = new GameObject[0];

    public static HUD Instance {
        get { return UIManager.GetInstance<HUD>(); }
    }

    public void OnCitizenCollected(int slot) {
        this.citizenSlots[slot].SetActive(true);
    }

    public void SetHudActive(bool active) {
        this.content.SetActive(active);
    }

    public void HideInventory() {
        this.inventory.SetActive(false);
    }

    public void OnInventoryClick() {
        this.inventory.SetActive(!this.inventory.activeSelf);
    }
}
