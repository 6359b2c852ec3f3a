/*
 * Holds a count per achievement, keyed by the achievement asset's name and read from the active
 * profile each time Preference raises OnProfileLoaded, which replaces any counts logged before it.
 * The three public Log methods feed Log with a goal kind and an amount. Log adds the amount to
 * every achievement of that kind not yet completed, capped at its goal count, and pops the unlock
 * prompt for any that reports Completed after the update. GetCurrentGoalCount and
 * GetProgressionPercentage read the same dictionary, so an achievement never logged counts as 0.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Adds to the progress of the achievements of each goal kind, kept in the profile; one that
/// reaches its count is completed and its toast shown.
/// </summary>
public class AchievementManager : Manager<AchievementManager> {
    private const string SAVE_ACHIEVEMENTS = "SAVE_ACHIEVEMENTS";
    private const string ACHIEVEMENTS_PATH = "Achievements/";

    private Dictionary<string, int> progress = new Dictionary<string, int>();
    private UAchievement[] achievements;

    private void Awake() {
        Preference.OnProfileLoaded += this.LoadProgress;
    }

    private void OnDestroy() {
        Preference.OnProfileLoaded -= this.LoadProgress;
    }

    private void LoadProgress() {
        this.progress = Preference.ActiveProfile.GetValue<Dictionary<string, int>>(SAVE_ACHIEVEMENTS) ?? new Dictionary<string, int>();
    }

    public void LogCashCollected(int amount) {
        this.Log(UAchievement.EGoal.CASH_COLLECTED, amount);
    }

    public void LogUseHardJanice() {
        this.Log(UAchievement.EGoal.USE_HARD_JANICE, 1);
    }

    public void LogScoreIncreased(int amount) {
        this.Log(UAchievement.EGoal.SCORE_INCREASED, amount);
    }

    private void Log(UAchievement.EGoal kind, int amount) {
        // The achievements are loaded once; the profile is written only when one of them moved.
        bool changed = false;
        foreach (UAchievement achievement in this.achievements ?? (this.achievements = Resources.LoadAll<UAchievement>(ACHIEVEMENTS_PATH))) {
            if (achievement.Goal.kind != kind || achievement.Completed) {
                continue;
            }
            // Example: count 3, amount 5 and goal 6 give Min(8, 6) = 6, so a stored count never
            // passes its goal and GetProgressionPercentage reaches exactly 1.
            this.progress[achievement.name] = Mathf.Min(this.GetCurrentGoalCount(achievement) + amount, achievement.Goal.count);
            changed = true;
            if (achievement.Completed) {
                AchievementUnlockPrompt.Pop(achievement);
            }
        }
        // With no active profile the new counts stay in memory only, until the next profile load
        // replaces them.
        if (changed && Preference.ActiveProfile != null) {
            Preference.ActiveProfile.SetValue(SAVE_ACHIEVEMENTS, this.progress);
        }
    }

    public int GetCurrentGoalCount(UAchievement achievement) {
        int count;
        return this.progress.TryGetValue(achievement.name, out count) ? count : 0;
    }

    public float GetProgressionPercentage(UAchievement achievement) {
        return Mathf.Clamp01(this.GetCurrentGoalCount(achievement) / (float)achievement.Goal.count);
    }
}
