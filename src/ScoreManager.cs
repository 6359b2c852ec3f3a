/*
 * Holds the run's cash, citizen counts, gacha tokens and score in static fields behind properties;
 * each setter stores the value and raises its static event with the new value. Setting Score also
 * logs increases to the achievement manager, reports the value to the leaderboard and raises the
 * persisted best score. Awake hooks the loaders to Preference.OnProfileLoaded, so cash, tokens and
 * best score are read from the active profile once it loads. SaveCurrency writes cash and tokens
 * back under the serialized key.
 */
using System;
using UnityEngine;

public class ScoreManager : Manager<ScoreManager> {
    private const string SAVE_BEST_SCORE = "SAVE_BEST_SCORE";

    public static int respawnCost             = 250;
    public static int alreadyVisitedIslandScore = 5;

    public static event IntEventHandler     OnCashChanged;
    public static event IntEventHandler     OnCitizenChanged;
    public static event IntEventHandler     OnMaxCitizenChanged;
    public static event IntEventHandler     OnCurrentCashChanged;
    public static event IntEventHandler     OnGachaTokenChanged;
    public static event IntEventHandler     OnScoreChanged;
    public static event GenericEventHandler OnCurrencyLoaded;

    [NonSerialized]
    static int cash = 0;

    [NonSerialized]
    static int citizen = 0;

    [NonSerialized]
    static int currentCash = 0;

    [NonSerialized]
    static int gachaToken = 0;

    /// <summary>
    /// -1 marks the count as unknown; the MaxCitizen getter then asks the level generator and
    /// caches the answer.
    /// </summary>
    [NonSerialized]
    static int maxCitizen = -1;

    [NonSerialized]
    static int score = 0;

    private static int bestScore;

    /// <summary>
    /// Profile key for saved currency; unlike the constant best-score key, it is serialized and can
    /// differ per instance.
    /// </summary>
    [SerializeField]
    private string SAVE_SCORE = "SAVE_SCORE";

    public static int Cash {
        get {
            return cash;
        }
        set {
            cash = value;

            if (OnCashChanged != null) {
                OnCashChanged(null, cash);
            }
        }
    }

    public static int Citizen {
        get {
            return citizen;
        }
        set {
            citizen = value;

            if (OnCitizenChanged != null) {
                OnCitizenChanged(null, citizen);
            }
        }
    }

    public static int CurrentCash {
        get {
            return currentCash;
        }
        set {
            currentCash = value;

            if (OnCurrentCashChanged != null) {
                OnCurrentCashChanged(null, currentCash);
            }
        }
    }

    public static int GachaToken {
        get {
            return gachaToken;
        }
        set {
            // Values are clamped to 0..999, so setting 1200 stores 999 and the event carries 999.
            gachaToken = Mathf.Clamp(value, 0, 999);

            if (OnGachaTokenChanged != null) {
                OnGachaTokenChanged(null, gachaToken);
            }
        }
    }

    public static int MaxCitizen {
        get {
            // The count is read lazily on first use, so LevelGenerator.Instance must exist at that
            // moment.
            if (maxCitizen == -1) {
                maxCitizen = LevelGenerator.Instance.GetCitizenCount();
            }

            return maxCitizen;
        }
        set {
            maxCitizen = value;

            if (OnMaxCitizenChanged != null) {
                // Unlike the other events, this one passes the manager instance as sender.
                OnMaxCitizenChanged(Manager<ScoreManager>.Instance, maxCitizen);
            }
        }
    }

    public static int Score {
        get {
            return score;
        }
        set {
            // Only a rise is logged, as the difference: going from 100 to 130 logs 30, while a
            // drop or an equal value logs nothing.
            if (value > score) {
                Manager<AchievementManager>.Instance.LogScoreIncreased(value - score);
            }

            score = value;
            // Every assignment is reported, including drops and resets to zero.
            Social.SocialManager.ReportLeaderboardScore(value);

            // Best score only grows here, and BestScore's setter writes it to the active profile
            // at once.
            if (score > bestScore) {
                BestScore = score;
            }

            if (OnScoreChanged != null) {
                OnScoreChanged(null, score);
            }
        }
    }

    public static int BestScore {
        get {
            return bestScore;
        }

        private set {
            bestScore = value;
            Preference.ActiveProfile.SetValue(SAVE_BEST_SCORE, bestScore);
        }
    }

    /// <summary>
    /// Both loaders run on every profile load, in the order added: currency first, then best score.
    /// </summary>
    private void Awake() {
        Preference.OnProfileLoaded += LoadCurrency;
        Preference.OnProfileLoaded += LoadBestScore;
    }

    private void LoadBestScore() {
        bestScore = Preference.ActiveProfile.GetValue<int>(SAVE_BEST_SCORE);
    }

    public void LoadCurrency() {
        // Without saved currency, cash and tokens keep their current values, yet OnCurrencyLoaded
        // still fires.
        if (Preference.ActiveProfile.HasKey(this.SAVE_SCORE)) {
            CurrencySave save = Preference.ActiveProfile.GetValue<CurrencySave>(this.SAVE_SCORE);
            // Assigning through the properties raises the change events and clamps the tokens.
            Cash       = save.cash;
            GachaToken = save.gachaToken;
        }

        if (OnCurrencyLoaded != null) {
            OnCurrencyLoaded();
        }
    }

    public void SaveCurrency() {
        // Without an active profile, nothing is saved.
        if (Preference.ActiveProfile != null) {
            CurrencySave save = new CurrencySave();
            save.cash       = Cash;
            save.gachaToken = GachaToken;
            Preference.ActiveProfile.SetValue(this.SAVE_SCORE, save);
        }
    }

    /// <summary>
    /// Serializable record of the two persisted currency values.
    /// </summary>
    [Serializable]
    public class CurrencySave {
        public int cash;
        public int gachaToken;
    }
}
