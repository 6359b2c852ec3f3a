using TMPro;
using UI;
using UnityEngine;

namespace App.Views
{
    /// <summary>
    /// Offers one more of an item for its price in cash; a locked item is unlocked by it.
    /// </summary>
    public class PowerupInfoPrompt : View
    {
        public static Item ItemToPurchase;

        [SerializeField]
        private TextMeshProUGUI titleText;
        [SerializeField]
        private TextMeshProUGUI priceText;

        private void Start()
        {
            titleText.text = ItemToPurchase.Title;
            priceText.text = ItemToPurchase.Price.ToString();
        }

        /// <summary>
        /// Refused when cash is short.
        /// </summary>
        public void Buy()
        {
            if (ScoreManager.Cash < ItemToPurchase.Price)
            {
                return;
            }
            ScoreManager.Cash -= ItemToPurchase.Price;
            if (!ItemToPurchase.Unlocked)
            {
                ItemToPurchase.Unlocked = true;
            }
            ItemToPurchase.Quantity++;
            Manager<ScoreManager>.Instance.SaveCurrency();
            Manager<InventoryManager>.Instance.SaveItems();
            UIManager.CloseView(this);
        }

        public override void Back()
        {
            UIManager.CloseView(this);
        }
    }
}
