/*
 * AlignText flips a legacy Text component's left or right alignment to the reading direction of
 * the current language. GenericPrompt is a reusable prompt with a title, a message and one button.
 * Pop stores the localized strings in static fields and then shows the view, and Start copies
 * their terms into the Localize components. The confirm and cancel callbacks are static events set
 * by the caller or by the canned-message Pop.
 */
using TMPro;
using UI;
using UnityEngine;

[RequireComponent(typeof(I2.Loc.Localize))]
[RequireComponent(typeof(UnityEngine.UI.Text))]
public class AlignText : MonoBehaviour
{
    void Awake()
    {
        // Center alignments have no case and stay as they are.
        switch (this.GetComponent<UnityEngine.UI.Text>().alignment)
        {
            case UnityEngine.TextAnchor.UpperLeft:
            case UnityEngine.TextAnchor.UpperRight:
                this.GetComponent<UnityEngine.UI.Text>().alignment = I2.Loc.LocalizationManager.IsRight2Left ? UnityEngine.TextAnchor.UpperRight : UnityEngine.TextAnchor.UpperLeft;
                break;
            case UnityEngine.TextAnchor.MiddleLeft:
            case UnityEngine.TextAnchor.MiddleRight:
                this.GetComponent<UnityEngine.UI.Text>().alignment = I2.Loc.LocalizationManager.IsRight2Left ? UnityEngine.TextAnchor.MiddleRight : UnityEngine.TextAnchor.MiddleLeft;
                break;
            case UnityEngine.TextAnchor.LowerLeft:
            case UnityEngine.TextAnchor.LowerRight:
                this.GetComponent<UnityEngine.UI.Text>().alignment = I2.Loc.LocalizationManager.IsRight2Left ? UnityEngine.TextAnchor.LowerRight : UnityEngine.TextAnchor.LowerLeft;
                break;
        }

    }
}


public class GenericPrompt : View
{
    public enum CannedMessage { NONE, QUIT_GAME, UNAVAILABLE_CONTENT }

    [SerializeField]
    private I2.Loc.Localize displayedButtonText;
    [SerializeField]
    private I2.Loc.Localize displayedMessage;
    [SerializeField]
    private I2.Loc.Localize displayedTitle;

    /// <summary>
    /// Static so Pop can set them before the view exists; Start reads their terms, so Pop must run
    /// first.
    /// </summary>
    private static I2.Loc.LocalizedString buttonText;
    private static I2.Loc.LocalizedString message;
    private static I2.Loc.LocalizedString title;

    /// <summary>
    /// Shared across all instances; callers subscribe before popping, and the canned messages
    /// overwrite them outright.
    /// </summary>
    public static event GenericEventHandler OnConfirm;
    public static event GenericEventHandler OnCancel;

    private void Start()
    {
        displayedButtonText.Term = buttonText.mTerm;
        displayedMessage.Term = message.mTerm;
        displayedMessage.GetComponent<TextMeshProUGUI>().alignment = I2.Loc.LocalizationManager.IsRight2Left ? TMPro.TextAlignmentOptions.Right : TMPro.TextAlignmentOptions.Left;
        displayedTitle.Term = title.mTerm;
    }
    /// <summary>
    /// Callbacks are static, so they are cleared when the prompt goes away to keep them from firing
    /// for a later prompt; a prompt popped in its place keeps the ones set for it.
    /// </summary>
    private void OnDestroy()
    {
        if (UIManager.GetInstance<GenericPrompt>() != null)
            return;
        OnConfirm = null;
        OnCancel = null;
    }
    public void HandleCancel()
    {
        if (OnCancel != null)
        {
            OnCancel();
        }
    }
    public void HandleConfirm()
    {
        if (OnConfirm != null)
        {
            OnConfirm();
        }
    }

    public static void Pop(I2.Loc.LocalizedString title, I2.Loc.LocalizedString message, I2.Loc.LocalizedString buttonText)
    {
        // Any open GenericPrompt is closed before the new content is stored, so the new view reads
        // the new strings.
        UIManager.CloseAllViewOfType<GenericPrompt>();
        GenericPrompt.message = message;
        GenericPrompt.title = title;
        GenericPrompt.buttonText = buttonText;
        UIManager.ShowView<GenericPrompt>(ViewLayers.Prompt);
    }

    public static void Pop(CannedMessage message)
    {
        switch (message)
        {
            case CannedMessage.UNAVAILABLE_CONTENT:
                // Callbacks are cleared so handlers from an earlier prompt cannot fire for this
                // one.
                OnCancel = null;
                OnConfirm = null;
                Pop(Manager<TextManager>.Instance.unavailableContentTitle, Manager<TextManager>.Instance.unavailableContentDescription, Manager<TextManager>.Instance.unavailableContentButton);
                break;
            case CannedMessage.QUIT_GAME:
                OnCancel = null;
                // Confirming the quit message quits the application; NONE matches no case and
                // shows nothing.
                OnConfirm = () => { UnityEngine.Application.Quit(); };

                Pop(Manager<TextManager>.Instance.quitGameTitle, Manager<TextManager>.Instance.quitGameDescription, Manager<TextManager>.Instance.quitGameButton);
                break;
        }
    }

    /// <summary>
    /// The cancel callback runs before the view closes.
    /// </summary>
    public override void Back()
    {
        base.Back();
        HandleCancel();
        UIManager.CloseView(this);
    }
}
