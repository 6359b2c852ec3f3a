/*
 * Confirmation prompt: SetLanguage applies whatever language the open LanguageScreen holds, and
 * Back just closes the prompt.
 */
using UI;
using UnityEngine;

public class LanguagePrompt : View
{
    public void SetLanguage()
    {
        var langScreen = FindObjectOfType<LanguageScreen>();
        langScreen.SetLanguage();
    }

    public override void Back()
    {
        base.Back();
        UIManager.CloseView(this);
    }
}
