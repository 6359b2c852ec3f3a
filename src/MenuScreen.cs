/*
 * Pairs each achievement display with the achievement at the same index when the screen starts;
 * its buttons open full screens on the main layer and the credits and how-to as prompts on the
 * prompt layer.
 */
using UI;
using UnityEngine;

/// <summary>
/// The menu: the yearbook, the achievements, the leaderboard, the languages, the credits and the
/// how-to; back goes home.
/// </summary>
public class MenuScreen : View
{
    [SerializeField]
    private AchievementDisplay[] achievementDisplays = new AchievementDisplay[0];
    [SerializeField]
    private UAchievement[] achievements = new UAchievement[0];

    private void Start()
    {
        // Display i takes achievements[i], so achievements needs at least as many entries as
        // achievementDisplays; any extra achievements stay unshown.
        for (int i = 0; i < achievementDisplays.Length; i++)
        {
            achievementDisplays[i].Achievement = achievements[i];
        }
    }

    public void OnLeaderboardClick()
    {
        UIManager.ShowView<LeaderboardScreen>(ViewLayers.Main);
    }

    public void OnLanguageClick()
    {
        UIManager.ShowView<LanguageScreen>(ViewLayers.Main);
    }

    public void OnCreditsClick()
    {
        UIManager.ShowView<CreditsPrompt>(ViewLayers.Prompt);
    }

    public void OnHowToClick()
    {
        UIManager.ShowView<HowToPrompt>(ViewLayers.Prompt);
    }

    public override void Back()
    {
        UIManager.ShowView<HomeScreen>(ViewLayers.Main);
    }
}
