/*
 * Main menu screen. Start closes any prompt-layer views, enables the audio manager's
 * AudioListener, loops the menu music and shows the shop highlight only when a sponsor is present.
 * The buttons lead to the game, the shop or the menu, or to an external page when internet is
 * available; Back raises the quit prompt.
 */
using UI;

public class HomeScreen : View
{
    [UnityEngine.SerializeField]
    private UnityEngine.GameObject shopRays;

    private void Start()
    {
        UIManager.CloseAllViewOfLayer(ViewLayers.Prompt);
        Manager<Audio.AudioManager>.Instance.GetComponent<UnityEngine.AudioListener>().enabled = true;
        Audio.AudioManager.Play(AudioTag.MUSIC_Menu, true);
        shopRays.SetActive(Manager<PublicityManager>.Instance.HasSponsor());
    }

    public void StartGame()
    {
        // Targeting HUD makes LoadingScreen wait for level generation before it finishes.
        LoadingScreen.TransitionTo("02-Game", typeof(HUD));
	}

	public void OnShopClick()
	{
		UIManager.ShowView<ShopScreen>(ViewLayers.Main);
	}

    public void OnMenuClick()
    {
        UIManager.ShowView<MenuScreen>(ViewLayers.Main);
    }

    public void OnTallaVexClicked()
    {
        if(Manager<PublicityManager>.Instance.HasInternet())
            UnityEngine.Application.OpenURL("http://www.partner-channel.example/mobile/index.html");
        else
            Manager<PublicityManager>.Instance.ShowInternetRequiredPrompt();
    }

    public void PlayPopAudio()
    {
        Audio.AudioManager.Play(AudioTag.SFX_ButtonAppear, false);
    }

    public override void Back()
    {
        base.Back();
        GenericPrompt.Pop(GenericPrompt.CannedMessage.QUIT_GAME);
    }
}
