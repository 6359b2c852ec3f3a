using UI;
using UnityEngine;
using UnityEngine.UI;

namespace App.Views
{
    /// <summary>
    /// Shown while an ad plays; it closes when the ad finishes.
    /// </summary>
    public class SponsorBillboardPrompt : View
    {
        [SerializeField]
        private RawImage image;

        /// <summary>
        /// Fills the open prompt's image with the sponsor content.
        /// </summary>
        public static void Init()
        {
            SponsorBillboardPrompt prompt = UIManager.GetInstance<SponsorBillboardPrompt>();
            if (prompt == null)
            {
                return;
            }
            Manager<PublicityManager>.Instance.ShowRawImageContent(prompt.image);
            Manager<PublicityManager>.Instance.OnAdsFinished += prompt.Close;
        }

        private void Close()
        {
            Manager<PublicityManager>.Instance.OnAdsFinished -= Close;
            UIManager.CloseView(this);
        }
    }
}
