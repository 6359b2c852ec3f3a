// Stand-in for the small packages: UniWebView, the AdMob ad service, Adobe Mobile analytics and
// Game Center (UnityEngine.Social).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SocialPlatforms;

// UniWebView: a web view that records the page it loads and whether it is shown.
public class UniWebView : MonoBehaviour
{
    public string Url { get; private set; }
    public bool Shown { get; private set; }

    public void ShowToolBar(bool show) { }
    public void SetShowSpinnerWhenLoading(bool show) { }
    public void Load(string url) { Url = url; }
    public void Show() { Shown = true; }
}

// UniWebView's helper: the file URL of a path under StreamingAssets in the output folder.
public static class UniWebViewHelper
{
    public static string streamingAssetURLForPath(string path)
    {
        return "file://" + Path.Combine(AppContext.BaseDirectory, "StreamingAssets", path).Replace('\\', '/');
    }
}

// Adobe Mobile analytics: records what it is asked to track.
public static class ADBMobileController
{
    public static readonly List<string> Tracked = new List<string>();

    public static void TrackLanguage(string key) { Tracked.Add(key); }

    internal static void Reset() { Tracked.Clear(); }
}

namespace App.Models
{
    // The ad service: an ad is ready unless the host sets Available false or one is playing; a
    // shown ad finishes on the next frame, raising its event.
    public static class AdMob
    {
        public delegate void Event();

        public static bool Available { get; set; } = true;
        static Player playing;

        public static bool isReady { get { return Available && !playing; } }

        public static void ShowAd(Event finished)
        {
            if (!isReady) return;
            GameObject go = new GameObject("AdMob");
            UnityEngine.Object.DontDestroyOnLoad(go);
            playing = go.AddComponent<Player>();
            playing.StartCoroutine(playing.Play(finished));
        }

        internal static void Reset() { Available = true; playing = null; }

        class Player : MonoBehaviour
        {
            internal IEnumerator Play(Event finished)
            {
                yield return null;
                playing = null;
                Destroy(gameObject);
                finished?.Invoke();
            }
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        string id { get; }
    }

    public interface IScore
    {
        string userID { get; }
        long value { get; }
    }
}

namespace UnityEngine
{
    // Game Center: a signed-in local user; each board keeps the user's best reported score and loads
    // it back.
    public static class Social
    {
        class User : ILocalUser
        {
            public string id { get { return "local"; } }
        }

        class Score : IScore
        {
            public string userID { get; set; }
            public long value { get; set; }
        }

        static readonly Dictionary<string, Score> boards = new Dictionary<string, Score>();

        public static ILocalUser localUser { get; } = new User();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            long best = boards.TryGetValue(board, out Score mine) ? Math.Max(mine.value, score) : score;
            boards[board] = new Score { userID = localUser.id, value = best };
            callback?.Invoke(true);
        }

        public static void LoadScores(string board, Action<IScore[]> callback)
        {
            callback?.Invoke(boards.TryGetValue(board, out Score mine) ? new IScore[] { mine } : new IScore[0]);
        }

        internal static void Reset() { boards.Clear(); }
    }
}
