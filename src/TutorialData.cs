/*
 * Asset for one tutorial page. It holds the page's animated prefab, localization terms for a
 * normal and a success title and description, a counter string and a success flag, all exposed
 * through read-only getters.
 */
using I2.Loc;
using UnityEngine;

[CreateAssetMenu]
public class TutorialData : ScriptableObject
{
    [SerializeField]
    LocalizedString localisedTitle;

    [SerializeField]
    LocalizedString localisedDescription;

    [SerializeField]
    LocalizedString localisedTitleSuccess;

    [SerializeField]
    LocalizedString localisedDescriptionSuccess;

    [SerializeField]
    string counter;

    [SerializeField]
    bool showSuccess;

    [SerializeField]
    GameObject tutorialPrefab;

    public GameObject TutorialPrefab
    {
        get { return tutorialPrefab; }
    }

    /// <summary>
    /// Returns the stored term key rather than translated text; HowToPrompt hands it to a Localize
    /// component.
    /// </summary>
    public string GetTitle()
    {
        return localisedTitle.mTerm;
    }

    public string GetDescription()
    {
        return localisedDescription.mTerm;
    }

    public string GetSuccessTitle()
    {
        return localisedTitleSuccess.mTerm;
    }

    public string GetSuccessDescription()
    {
        return localisedDescriptionSuccess.mTerm;
    }

    public string GetFormatedCounter()
    {
        return counter;
    }

    public bool HasSuccessText()
    {
        return showSuccess;
    }

    string RemoveLocalisationStar(string text)
    {
        // Removes every " *" pair, so "Jump *" becomes "Jump".
        return text.Replace(" *", string.Empty);
    }
}
