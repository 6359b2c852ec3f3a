/*
 * Paged tutorial viewer. Start creates one prefab per TutorialData entry and keeps their Animators
 * at the same indices as tutorialData, then shows page 0. Previous and Next hide the current page
 * and move currentTutorialID within 0 to Count-1. They then show the new page with its localized
 * title, description and counter, hiding the arrow at either end.
 */
using I2.Loc;
using System.Collections.Generic;
using TMPro;
using UI;
using UnityEngine;
using UnityEngine.UI;


public class HowToPrompt : View
{
    [SerializeField]
    Transform animationContainer;

    [SerializeField]
    RawImage tutorialImageArea;

    [SerializeField]
    Localize titleText;

    [SerializeField]
    Localize descriptionText;

    [SerializeField]
    TextMeshProUGUI progressionText;

    [SerializeField]
    GameObject leftArrow;

    [SerializeField]
    GameObject rightArrow;

    int currentTutorialID = 0;

    [SerializeField]
    List<TutorialData> tutorialData = new List<TutorialData>();

    List<Animator> tutorialAnimations = new List<Animator>();

    void Start()
    {
        for (int i = 0; i < tutorialData.Count; ++i)
        {
            // Each copy's local transform is reset so it sits on the container, and the copy
            // starts inactive so that only the current page is visible.
            var prefab = Instantiate(tutorialData[i].TutorialPrefab, animationContainer);
            prefab.transform.ResetLocalPosition();
            prefab.transform.ResetLocalRotation();
            prefab.transform.ResetLocalScale();
            prefab.SetActive(false);

            tutorialAnimations.Add(prefab.GetComponent<Animator>());
        }

        ShowAndUpdateVisual();
    }

    public void OnPreviousClicked()
    {
        // This must run before the index changes so that it deactivates the page being left.
        HideVisual();
        // Moving back always leaves a later page, so the right arrow comes back;
        // ShowAndUpdateVisual hides the left arrow again once page 0 is reached.
        rightArrow.SetActive(true);

        if (currentTutorialID > 0)
            currentTutorialID--;

        ShowAndUpdateVisual();
    }

    public void OnNextClicked()
    {
        HideVisual();
        leftArrow.SetActive(true);

        // The index is clamped at the last page, so an extra click only replays that page.
        if (currentTutorialID < tutorialData.Count - 1)
            currentTutorialID ++;

        ShowAndUpdateVisual();
    }

    void HideVisual()
    {
        tutorialAnimations[currentTutorialID].gameObject.SetActive(false);
    }

    void ShowAndUpdateVisual()
    {
        tutorialAnimations[currentTutorialID].gameObject.SetActive(true);
        tutorialAnimations[currentTutorialID].Play(0);

        titleText.Term = tutorialData[currentTutorialID].GetTitle();
        descriptionText.Term = tutorialData[currentTutorialID].GetDescription();

        descriptionText.GetComponent<TextMeshProUGUI>().alignment = (LocalizationManager.IsRight2Left) ? TextAlignmentOptions.Right : TextAlignmentOptions.Left;
        // The counter is one-based: index 2 with five entries shows "3/5".
        progressionText.text = (currentTutorialID + 1).ToString() + "/" + tutorialData.Count.ToString();

        if (currentTutorialID == 0)
            leftArrow.SetActive(false);

        if (currentTutorialID == tutorialData.Count - 1)
            rightArrow.SetActive(false);
    }

    public override void Back()
    {
        base.Back();

        UIManager.CloseView(this);
    }
}
