/*
 * Wraps Unity's Social API for one leaderboard: scores are reported with no callback, and loaded
 * scores are relayed through the static OnScoresLoaded event, which reaches only handlers
 * subscribed by the time the load finishes.
 */
using System;
using UnityEngine.SocialPlatforms;

namespace Social {
    /// <summary>
    /// The game's leaderboard on Game Center.
    /// </summary>
    public class SocialManager : Manager<SocialManager> {
        public const string LEADERBOARD_ID = "leaderboard.best";

        public static event Action<IScore[]> OnScoresLoaded;

        public ILocalUser User {
            get { return UnityEngine.Social.localUser; }
        }

        public static void ReportLeaderboardScore(long score) {
            UnityEngine.Social.ReportScore(score, LEADERBOARD_ID, null);
        }

        public static void LoadLeaderboardScores() {
            UnityEngine.Social.LoadScores(LEADERBOARD_ID, scores => {
                if (OnScoresLoaded != null) {
                    OnScoresLoaded(scores);
                }
            });
        }
    }
}
