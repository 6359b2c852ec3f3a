/*
 * Instance is the first open HUD view found through UIManager, so it is null while no HUD is
 * shown. Citizen slots are switched on by index, the inventory panel toggles on each click, and
 * the gacha button opens its prompt on the Prompt layer.
 */
using UI;
using UnityEngine;

/// <summary>
/// The in-game display: the rescued citizens' slots and the inventory panel.
/// </summary>
public class HUD : View
{
    [SerializeField]
    private GameObject content = null;
    [SerializeField]
    private GameObject inventory = null;
    [SerializeField]
    private GameObject[] citizenSlots = new GameObject[0];

    public static HUD Instance
    {
        get { return UIManager.GetInstance<HUD>(); }
    }

    public void OnCitizenCollected(int slot)
    {
        // slot must be a valid index into citizenSlots, or the array access throws.
        citizenSlots[slot].SetActive(true);
    }

    public void SetHudActive(bool active)
    {
        content.SetActive(active);
    }

    public void HideInventory()
    {
        inventory.SetActive(false);
    }

    public void OnGachaClick()
    {
        UIManager.ShowView<GachaMachinePrompt>(ViewLayers.Prompt);
    }

    public void OnInventoryClick()
    {
        inventory.SetActive(!inventory.activeSelf);
    }
}
