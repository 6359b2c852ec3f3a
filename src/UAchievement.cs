using System;
using UnityEngine;

/// <summary>
/// An achievement, completed once its goal's count is reached; its progress is kept by the
/// AchievementManager.
/// </summary>
public class UAchievement : ScriptableObject {
    public enum EGoal { CASH_COLLECTED, USE_HARD_JANICE, SCORE_INCREASED }

    [Serializable]
    public class AchievementGoal {
        public EGoal kind;
        public int count = 1;
    }

    public string Title;
    public string Description;
    public Texture Icon;
    public AchievementGoal Goal = new AchievementGoal();

    public bool Completed {
        get { return Manager<AchievementManager>.Instance.GetCurrentGoalCount(this) >= this.Goal.count; }
    }
}
