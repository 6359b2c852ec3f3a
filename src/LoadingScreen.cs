/*
 * Loading overlay behind every transition. The static entry points store the mode, scene and
 * target screen in static fields, then show a LoadingScreen on the modal layer. When UIManager
 * reports that view as shown, StartLoading runs the coroutine for the stored mode. Update animates
 * the bar toward Percentage. Before switching, the scene path waits for a full bar, then closes
 * the overlay once ScreenToGo has an instance.
 */
using System;
using System.Collections;
using UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingScreen : View
{
    const float LOADING_SPEED = 0.75f;
    const float LOADING_COMPLETE = 1;
    const float LOADING_START_POSITION = 0.025f;

    [SerializeField]
    GameObject loadingBarWrapper;

    [SerializeField]
    Image progression;
    /// <summary>
    /// The bar only animates while its fill is below this shared target.
    /// </summary>
    static float percentage = 0.0f;

    float currentLoadingfill = LOADING_START_POSITION;

    static bool displayLoading;

    static string sceneToLoad;

    static IEnumerator coroutineToExecute;

    public static Type ScreenToGo
    {
        get
        {
            // Falls back to HomeScreen when nothing was set; otherwise the static value carries
            // over from the previous transition.
            if (screenToGo == null)
                return typeof(HomeScreen);
            else
                return screenToGo;
        }
        set { screenToGo = value; }
    }
    static Type screenToGo = null;

    static LoadingMode mode;

    public static float Percentage
    {
        get { return percentage; }
        set { percentage = value; }
    }

    static LoadingScreen instance;
    public static LoadingScreen Instance
    {
        get { return instance; }
    }

    public float CurrentLoadingFill
    {
        get { return currentLoadingfill; }
    }

    void Awake()
    {
        instance = this;
        UIManager.OnShowedView += StartLoading;

        ResetTimeScale();
    }

    void Start()
    {
        instance.progression.fillAmount = LOADING_START_POSITION;
        Percentage = 0.0f;
    }

    void ResetTimeScale()
    {
        if (MainCharacter.Instance != null && MainCharacter.Instance.rewindAudio != null)
            MainCharacter.Instance.rewindAudio.Stop();

        TimeManager.SetTarget(1f);
        Manager<GameManager>.Instance.GameTimeScale = 1f;
        TimeManager.Pause = false;
    }

	void Update () 
    {
        if(instance.progression.fillAmount < percentage)
        {
            // Fill = Mathf.Lerp(0.025, 1, currentLoadingfill), clamped at 1. From its 0.025 start
            // it fills in about 1.3 s of advancing at 0.75 per second, and it pauses whenever it
            // catches up with percentage.
            currentLoadingfill += LOADING_SPEED * Time.deltaTime;
            instance.progression.fillAmount = Mathf.Lerp(LOADING_START_POSITION, LOADING_COMPLETE, currentLoadingfill);
        }
	}

    IEnumerator LoadCoroutine()
    {
        yield return StartCoroutine(coroutineToExecute);
    }

    IEnumerator LoadSceneAndScreen()
    {
        // Removing the handler first keeps it registered only once.
        LevelGenerator.OnGenerationFinished -= SetLoadingFinished;
        LevelGenerator.OnGenerationFinished += SetLoadingFinished;
        if (!string.IsNullOrEmpty(sceneToLoad))
        {
            var op = SceneManager.LoadSceneAsync(sceneToLoad);
            while (!op.isDone)
            {
                // Scene loading fills at most half of the target; SetLoadingFinished supplies the
                // rest.
                LoadingScreen.Percentage = op.progress / 2;
                yield return 0;
            }
        }
        // Only HUD waits for level generation to reach 100%; any other target completes
        // immediately and drops the handler.
        if (ScreenToGo != typeof(HUD))
        {
            LevelGenerator.OnGenerationFinished -= SetLoadingFinished;
            SetLoadingFinished();
        }            
        // Exact equality holds because the clamped lerp lands on 1.
        while (instance.progression.fillAmount != LOADING_COMPLETE)
            yield return null;
        UIManager.ShowView(ScreenToGo);

        // The overlay stays up until ShowView has produced the target instance.
        while (UIManager.GetInstance(ScreenToGo) == null)
        {
            yield return null;
        }

        Manager<GameManager>.Instance.leavingGame = false;
        UIManager.CloseView(this);
    }

    void SetLoadingFinished()
    {
        LevelGenerator.OnGenerationFinished -= SetLoadingFinished;
        LoadingScreen.Percentage = 1;
    }

    IEnumerator LoadScreen()
    {
        UIManager.ShowView(ScreenToGo);

        while (UIManager.GetInstance(ScreenToGo) == null)
        {
            yield return null;
        }
        UIManager.CloseView(this);
    }

    /// <summary>
    /// In MANUAL mode this screen neither sets Percentage nor closes itself; it only runs the
    /// supplied coroutine.
    /// </summary>
    public static void ManualTransition(IEnumerator coroutine, bool hasLoading = true, float delay = 0)
    {
        displayLoading = hasLoading;
        mode = LoadingMode.MANUAL;
        coroutineToExecute = coroutine;

        UIManager.ShowView<LoadingScreen>(ViewLayers.Modal, null);
    }

    public void StartLoading(IView view, IViewInfo viewInfo)
    {
        if (view.GetType() != typeof(LoadingScreen))
            return;

        // Unsubscribing on the first LoadingScreen shown starts one loading run per instance.
        UIManager.OnShowedView -= StartLoading;

        switch (mode)
        {
            case LoadingMode.MANUAL:
                loadingBarWrapper.SetActive(displayLoading);
                if (coroutineToExecute != null)
                    StartCoroutine(LoadCoroutine());
                break;
            case LoadingMode.SCREEN_ONLY:
                loadingBarWrapper.SetActive(displayLoading);
                StartCoroutine(LoadScreen());
                break;
            case LoadingMode.SCENE:
                loadingBarWrapper.SetActive(displayLoading);
                StartCoroutine(LoadSceneAndScreen());
                break;
        }
    }

    public static void TransitionTo(Type screen)
    {
        mode = LoadingMode.SCREEN_ONLY;
        LoadingScreen.ScreenToGo = screen;
        displayLoading = false;
        UIManager.ShowView<LoadingScreen>(ViewLayers.Modal, null);
    }

    public static void TransitionTo(string scene, Type screen)
    {
        mode = LoadingMode.SCENE;
        sceneToLoad = scene;
        LoadingScreen.ScreenToGo = screen;
        displayLoading = true;
        UIManager.ShowView<LoadingScreen>(ViewLayers.Modal, null);
    }

    enum LoadingMode
    {
        /// <summary>
        /// NONE is the static field's default, and StartLoading has no case for it.
        /// </summary>
        NONE,
        MANUAL,
        SCREEN_ONLY,
        SCENE
    }
}
