/*
 * Opens agreement pages in an in-app web view, scrolled to a section anchor. The static
 * ShowAgreement goes through the instance stored in Awake, so that object must have woken first.
 */
using UnityEngine;

public class CNPopupAgreementManager : MonoBehaviour
{
    private static CNPopupAgreementManager _instance;
    private static UniWebView _webView;

    public string AgreementTerm = "#AgreementURL";

    void Awake()
    {
        _instance = this;
    }

    static public void ShowAgreement(Anchor anchor)
    {
        _instance.AgreementClicked(anchor);
    }

    public void AgreementClicked(Anchor anchor)
    {
        AgreementClicked(anchor.ToString());
    }

    public void AgreementClicked(string anchor)
    {
        // Uses the online page when the network is reachable, or when this anchor was loaded
        // online before (marked in PlayerPrefs); otherwise it falls back to the bundled English
        // HTML.
        bool useURL = Application.internetReachability != NetworkReachability.NotReachable || PlayerPrefs.HasKey(anchor);
        string uri = (useURL ? I2.Loc.LocalizationManager.GetTermTranslation(AgreementTerm) + "/#" + anchor : UniWebViewHelper.streamingAssetURLForPath("Agreements/English.html#" + anchor));
        if(useURL)
        {
            PlayerPrefs.SetInt(anchor, 1);
        }
        // Any earlier web view is destroyed, so only one is attached at a time.
        if (_webView != null)
            Object.Destroy(_webView);
        Debug.Log(uri);
        _webView = gameObject.AddComponent<UniWebView>();
        _webView.ShowToolBar(true);
        _webView.SetShowSpinnerWhenLoading(true);
        _webView.Load(uri);
        _webView.Show();
    }

    public enum Anchor
    {
        textBox_priv_a,
        textBox_tou_a,
        textBox_analytics_a,
        textBox_ads_a,
    }
}
