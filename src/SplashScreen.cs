/*
 * Plays an intro movie and a skippable logo when this view is shown, then opens the language
 * screen or a loading transition ending on the story or home screen. Start hooks the view-shown
 * event; the handler starts the sequence only for this view, and the sequence unhooks it when
 * done.
 */
using UnityEngine;
using System.Collections;
using UI;

public class SplashScreen : View
{
	public string fourThreeVideoPath;
	public string sixteenNineVideoPath;
	bool skipLogo = false;

	[SerializeField]
	GameObject torrotorLogo;

	void Start()
	{
		UIManager.OnShowedView += ShowedView;
	}

	void ShowedView(IView view, IViewInfo info)
	{
		if (view != this) return;
		StartCoroutine(ShowPreloaderVideo());
	}
	
	IEnumerator ShowPreloaderVideo()
	{
		var videoPath = sixteenNineVideoPath;
		// 1024x768 gives 1.33 and picks the 4:3 movie; 1920x1080 gives 1.78 and keeps 16:9.
		if (((float)Screen.currentResolution.width / (float)Screen.currentResolution.height) < 1.4)
			videoPath = fourThreeVideoPath;
		Handheld.PlayFullScreenMovie(videoPath, Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFit);
		yield return new WaitForSeconds(0.25f);

		torrotorLogo.SetActive(true);
		
		float timer = 0;
		while (timer < 1.5f)
		{
			if(skipLogo)
			{
				// Forces the loop to end after this frame's yield.
				timer = 1.5f;
			}			
			yield return new WaitForEndOfFrame();
			timer += Time.deltaTime;
		}

		UIManager.OnShowedView -= ShowedView;
		if(!Preference.ActiveProfile.GetValue<bool>("HasSeenAgreement"))
		{
			UIManager.ShowView<LaunchLanguageScreen>();
		}
		else
		{
			LoadingScreen.ManualTransition(LoadToHomeScreen(), true, 0f);
		}
	}

	public void SkipLogo()
	{
		skipLogo = true;
	}

	IEnumerator LoadToHomeScreen()
	{
		UIManager.ShowView<PreStoryScreen>();
		LoadingScreen.Percentage = 0.5f;
		while (UIManager.GetInstance(typeof(PreStoryScreen)) == null) yield return null;
		LoadingScreen.Percentage = 1f;
		// Waits for the loading bar's fill to reach the full target before closing it.
		while (LoadingScreen.Instance.CurrentLoadingFill < 1f)
		{
			yield return null;
		}
		UIManager.CloseAllViewOfType<LoadingScreen>();


		if (!Preference.ActiveProfile.HasKey(StoryScreen.STORY_SAVE)
			|| !Preference.ActiveProfile.GetValue<bool>(StoryScreen.STORY_SAVE))
		{
			UIManager.ShowView<StoryScreen>();
			yield break;
		}
		UIManager.ShowView<HomeScreen>();
	}
}
