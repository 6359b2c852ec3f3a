/*
 * Handles ad and sponsor content. ShowAds checks connectivity and AdMob readiness, opens a sponsor
 * billboard prompt, then plays an ad whose completion callback raises OnAdsFinished. When either
 * check fails, it shows a localized internet-required prompt built from TextManager strings
 * instead. OnVideoFinished raises the same event, and the two Show...Content methods hide the
 * renderer they are given.
 */
using App.Models;
using App.Views;
using UnityEngine;
using UnityEngine.UI;

public class PublicityManager : Manager<PublicityManager> {

	public GenericEventHandler OnAdsFinished;

	public void ShowIngameBillboardImageContent(SpriteRenderer renderer, Vector2 textureSize) {
		renderer.gameObject.SetActive(false);
       }

	/// <summary>
	/// With disableParent set, the parent object is hidden too, which requires the renderer to have
	/// a parent transform.
	/// </summary>
	public void ShowRawImageContent(RawImage renderer, bool disableParent = false) {
		renderer.gameObject.SetActive(false);
        if (disableParent) {
            renderer.transform.parent.gameObject.SetActive(false);
        }
    }

    public void ShowAds() {
	    if (!this.HasInternet() || !AdMob.isReady) {
			this.ShowInternetRequiredPrompt();
			return;
		}
		
        UI.UIManager.ShowView<SponsorBillboardPrompt>(UI.ViewLayers.Prompt, null);
		SponsorBillboardPrompt.Init();

        AdMob.ShowAd( new AdMob.Event(() => {
			if (OnAdsFinished != null) {
				OnAdsFinished();
			}
        }));
    }

	public void OnVideoFinished() {
		if (OnAdsFinished != null) {
			OnAdsFinished();
		}
	}

	/// <summary>
	/// Serializable shape holding billboard and rewind image info plus a sponsor flag.
	/// </summary>
	[System.Serializable]
    private class SerializedMap {
        public ImageInfo      billboardImage;
        public ImageInfo      rewindImage;
        public bool           sponsorAvailable;
    }

    [System.Serializable]
    public class Dimensions {
        public int width;
        public int height;
    }

    /// <summary>
    /// Pairs an image path with its width and height.
    /// </summary>
    [System.Serializable]
    public class ImageInfo {
        public string     path;
        public Dimensions dimensions;
    }

	public bool HasInternet() {
		// Carrier data and local network both count as online; this does not confirm that any
		// server answers.
		return Application.internetReachability != NetworkReachability.NotReachable;
	}

	public void ShowInternetRequiredPrompt() {
		GenericPrompt.Pop(TextManager.Instance.internetRequireTitle, TextManager.Instance.internetRequireDescription, TextManager.Instance.internetRequireButton);
	}
	
	public bool HasSponsor()
	{
		return false;
	}
}
