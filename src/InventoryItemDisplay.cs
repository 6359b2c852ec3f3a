/*
 * Draws one inventory slot and routes taps to the item's power. Initialize binds the quantity
 * display, initializes the power and draws; Start subscribes Refresh to availability and death
 * events and ConsumeItem to confirmed use, and OnDestroy undoes this. Refresh picks one visual
 * state by priority, and Use acts in a matching order.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Display for an item, inside the game's inventory.
/// </summary>
public sealed class InventoryItemDisplay : ItemDisplay
{
	private const float CROSSFADE_DURATION = 0.25f;

	#region Fields
	[SerializeField]
	private Image background = null;
	[SerializeField]
	private GameObject selectionRay = null;
	[SerializeField]
	private GameObject sponsoredWrapper = null;
	#endregion

	/// <summary>
	/// Called when the power confirms a use, removing one unit from stock.
	/// </summary>
	private void ConsumeItem()
	{
		item.Quantity -= 1;
		}

	private void Start()
	{
		item.OnAvailabilityChanged += Refresh;
		item.Power.OnAvailabilityChanged += Refresh;
		MainCharacter.Instance.OnDeathStateChanged += Refresh;
		item.Power.OnItemUsageConfirmed += ConsumeItem;
		}

	private void OnDestroy()
	{
		item.OnAvailabilityChanged -= Refresh;
		item.Power.OnAvailabilityChanged -= Refresh;
		// The character may already be gone during teardown, hence the null check.
		if(MainCharacter.Instance != null)
			MainCharacter.Instance.OnDeathStateChanged -= Refresh;
		item.Power.OnItemUsageConfirmed -= ConsumeItem;
		}

	protected override void Deinitialize()
	{
		item.Power.Deinitialize();
		}

	protected override void Initialize()
	{
		quantityDisplay.Item = Item;
		item.Power.Initialize();
		icon.texture = item.Icon;

		Refresh();
		}

	/// <summary>
	/// States are checked in order dead, in use, unavailable, empty, available, and the first match
	/// sets the colors and interactability. An in-use item on a dead character without
	/// persistOnNearDeath is greyed out and cannot be pressed.
	/// </summary>
	protected void Refresh()
	{
		bool interactable = false;
		bool showSponsored = false;
		selectionRay.SetActive(item.Power.InUse);
		icon.texture = item.Power.InUse ? item.IconActive : item.Icon;

		// Death state wins over all
		if(MainCharacter.Instance.Dead && !item.Power.persistOnNearDeath) {
			background.color = ColorManager.Instance.greyedOutItemBackground;
			icon.color = ColorManager.Instance.greyedOutItemIcon;
			}
		// InUse state happens then
		else if(item.Power.InUse) {
			background.color = Color.white;
			icon.color = Color.white;

			// Can cancel only if turned on
			interactable = item.Power.IsCancelable;
			}
		// Not unlocked
		else if(!item.Power.IsAvailable) {
			background.color = ColorManager.Instance.greyedOutItemBackground;
			icon.color = ColorManager.Instance.greyedOutItemIcon;
			}
		// Not in quantity
		else if(item.Quantity <= 0) {
			// Check for publicity entire stock
			if(MainCharacter.Instance.IsTutorialComplete && item.AllowSponsorRefill && Manager<PublicityManager>.Instance.HasSponsor() && sponsoredWrapper != null) {
				background.color = Color.white;
				icon.color = Color.white;
				interactable = true;
				showSponsored = true;
				}
			else {
				background.color = ColorManager.Instance.greyedOutItemBackground;
				icon.color = ColorManager.Instance.greyedOutItemIcon;
				}
			}
		// Lastly, available
		else {
			interactable = true;
			background.color = Color.white;
			icon.color = Color.white;
			}

		// The sponsored badge shows only for an empty refillable item that passed the sponsor
		// check in the empty-stock branch.
		if(sponsoredWrapper != null)
			sponsoredWrapper.SetActive(item.AllowSponsorRefill && showSponsored);

		button.Interactable = interactable;
		}

	/// <summary>
	/// Use follows the same priority: an empty refillable item with a sponsor opens the sponsor
	/// prompt, an active cancelable power is cancelled, otherwise the inventory hides and the power
	/// activates.
	/// </summary>
	public void Use()
	{
		if(item.AllowSponsorRefill && item.Quantity <= 0 && Manager<PublicityManager>.Instance.HasSponsor())
			UI.UIManager.ShowView<ShopSponsorPrompt>(UI.ViewLayers.Prompt);
		else if(item.Power.InUse && item.Power.IsCancelable) {
			item.Power.Cancel();
			}
		else {
			HUD.Instance.HideInventory();
			item.Power.Activate();
			}
		}
	}
