/*
 * Checks how agreement pages open in a web view added to the manager's object. While the network
 * is reachable, a page opens online at the agreement's anchor. When offline, it opens from the
 * bundled local page, unless that anchor was already opened online.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AgreementTests : TestBase
{
    [Fact]
    public void AgreementPagesAreOnlineWhenReachableOrSeenBeforeElseBundled()
    {
        var manager = new GameObject("Agreements").AddComponent<CNPopupAgreementManager>();
        CNPopupAgreementManager.ShowAgreement(CNPopupAgreementManager.Anchor.textBox_priv_a);
        var view = manager.GetComponent<UniWebView>();
        Assert.Equal("https://example.com/agreement/#textBox_priv_a", view.Url);
        Assert.True(view.Shown);

        Host.SetReachability(NetworkReachability.NotReachable);
        // Both clicks happen offline within one frame and leave a single web view. It shows the
        // last anchor from the bundled English page, and that file holds an element with the
        // anchor's id.
        manager.AgreementClicked(CNPopupAgreementManager.Anchor.textBox_priv_a);
        manager.AgreementClicked("textBox_tou_a");
        Host.Frame();
        var views = manager.GetComponents<UniWebView>();
        Assert.Single(views);
        Assert.EndsWith("StreamingAssets/Agreements/English.html#textBox_tou_a", views[0].Url);
        Assert.StartsWith("file://", views[0].Url);
        Assert.Contains("id=\"textBox_tou_a\"", System.IO.File.ReadAllText(new System.Uri(views[0].Url).LocalPath));
    }

    [Fact]
    public void AnAnchorOpenedOnlineBeforeStaysOnlineWhenOffline()
    {
        var manager = new GameObject("Agreements").AddComponent<CNPopupAgreementManager>();
        manager.AgreementClicked("textBox_ads_a");
        // This anchor was first opened while reachable, so going offline keeps its online address.
        Host.SetReachability(NetworkReachability.NotReachable);
        manager.AgreementClicked("textBox_ads_a");
        Host.Frame();
        Assert.Equal("https://example.com/agreement/#textBox_ads_a", manager.GetComponent<UniWebView>().Url);
    }
}
