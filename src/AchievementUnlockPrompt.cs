/*
 * Shows an achievement-unlocked banner, one at a time. Pop starts a coroutine on Universe that
 * waits until no AchievementUnlockPrompt is open, then stores the achievement in a static field
 * and shows the view on the Modal layer. Start reads that field to fill the title, description and
 * icon, plays a sound and triggers the "Intro" animation. OnIntroEnded starts a countdown in
 * unscaled time, and the view closes itself when it runs out.
 */
using System.Collections;
using UI;
using UnityEngine;
using UnityEngine.UI;

public class AchievementUnlockPrompt : View
{
    [SerializeField]
    private RawImage icon;
    [SerializeField]
    private TMPro.TextMeshProUGUI title;
    [SerializeField]
    private TMPro.TextMeshProUGUI description;
    [SerializeField][Inspector.Inspect]
    private float screenTimeLimit = 3.0f;
    private WaitForEndOfFrame waitFrameYielder;
    /// <summary>
    /// Static because it must be set before the view exists; WaitToPop writes it just before
    /// ShowView, and Start reads it.
    /// </summary>
    private static UAchievement achievement;

    public override bool CatchAndroidBackButton
    {
        get
        {
            return false;
        }
    }
    private void Start()
    {
        Audio.AudioManager.Play(AudioTag.SFX_TaskCompleted);
        waitFrameYielder = new WaitForEndOfFrame();
        title.text = achievement.Title;
        title.alignment = I2.Loc.LocalizationManager.IsRight2Left ? TMPro.TextAlignmentOptions.Right : TMPro.TextAlignmentOptions.Left;
        description.text = achievement.Description;
        description.alignment = I2.Loc.LocalizationManager.IsRight2Left ? TMPro.TextAlignmentOptions.Right : TMPro.TextAlignmentOptions.Left;
        icon.texture = achievement.Icon;
        animator.SetTrigger("Intro");
        // Pushes the banner back in z by one unit per extra open instance: with one instance the
        // count is 1 and z is unchanged, with two it moves back by 1.
        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - (UIManager.GetInstances(typeof(AchievementUnlockPrompt)).Length - 1));
    }
    /// <summary>
    /// Start does not begin the countdown, so the banner stays open until this is called.
    /// </summary>
    public void OnIntroEnded()
    {
        StartCoroutine(WaitBeforeClosing());
    }
    public static void Pop(UAchievement achievement)
    {
        // Pop is static and has no component of its own, so it runs the wait on Universe's
        // instance.
        Universe.Instance.StartCoroutine(WaitToPop(achievement));
    }
    private IEnumerator WaitBeforeClosing()
    {
        float timer = screenTimeLimit;

        while (timer > 0)
        {
            // Unscaled time keeps the countdown running even while the game's time scale is slowed
            // or zero.
            timer -= Time.unscaledDeltaTime;
            yield return null;
        }
        UIManager.CloseView(this);
    }
    private static IEnumerator WaitToPop(UAchievement achievement)
    {
        while (UIManager.GetInstance<AchievementUnlockPrompt>() != null)
        {
            yield return null;
        }
        AchievementUnlockPrompt.achievement = achievement;
        UIManager.ShowView<AchievementUnlockPrompt>(ViewLayers.Modal);
    }
}
