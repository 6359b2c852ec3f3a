/*
 * Leaderboard that places the player among nine fixed sample entries. FrameLead is one row, and
 * its properties write straight to its labels and images. The rows are filled first from
 * ScoreManager.BestScore and then, if the social platform returns a score for the signed-in user,
 * refilled with that score.
 */
using System.Collections.Generic;
using UI;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class FrameLead : MonoBehaviour
{
	[SerializeField]
    TMPro.TextMeshProUGUI name;

    [SerializeField]
	TMPro.TextMeshProUGUI score;

    [SerializeField]
    UnityEngine.UI.Image avatarImage;

    [SerializeField]
    UnityEngine.UI.RawImage gameCenterImage;

    [SerializeField]
    UnityEngine.UI.Image background;


    public string Name
    {
        get { return name.text; }
        set { name.text = value; }
    }

    public int Score
    {
        // The getter parses the label text, so it only reads back values that the setter wrote.
        get { return int.Parse(score.text); }
        set { score.text = value.ToString(); }
    }

    /// <summary>
    /// Image and GameCenterImage toggle the same two avatar widgets in opposite directions, so
    /// whichever was set last is shown.
    /// </summary>
    public Sprite Image
    {
        set 
		{ 
			avatarImage.gameObject.SetActive (true);
			gameCenterImage.gameObject.SetActive (false);
			avatarImage.sprite = value; 
		}
    }

    public Texture GameCenterImage
    {
        set
        {
            gameCenterImage.gameObject.SetActive(true);
            avatarImage.gameObject.SetActive(false);
            gameCenterImage.texture = value;
        }
    }

    public Sprite Background
    {
        set { background.overrideSprite = value; }
    }
}


public class LeaderboardScreen : View
{
    [SerializeField]
	List<FrameLead> scoreObjects;

    [SerializeField]
    Sprite fakeUserImage;

    [SerializeField]
    Sprite userScoreTexture;

    [SerializeField]
    Sprite fakeScoreTexture;

    string[] fakeNames = new string[9] { "Stevie" , "Andre" , "Rosaline" ,  "Avery"  , "Tori" , "Ashley" , "Shelly" , "Jarod" , "Jeff" } ;

    /// <summary>
    /// These must stay in descending order, because IsUserScorePosition treats each adjacent pair
    /// as a score band; fakeNames matches them by index.
    /// </summary>
    int[] fakeOrderedScores = new int[9] {20000, 800 , 700 , 600 , 500 , 400 , 300 , 200 , 100};


    void Start()
    {
        // The local best score fills the rows at once. The handler is attached before the request,
        // so a reply raised during the request still reaches it.
        LoadFakeLeaderboard(ScoreManager.BestScore);
        Social.SocialManager.OnScoresLoaded += OnGameCenterScoresLoaded;
        OnGameCenterClicked();
    }


    void OnDestroy()
    {
        // This detaches from the static event so it no longer calls into this screen after it is
        // destroyed.
        Social.SocialManager.OnScoresLoaded -= OnGameCenterScoresLoaded;
    }

    void LoadFakeLeaderboard(int userScore)
    {
        int fakeIndex = 0;
        // Example with 650: rows 0 to 2 take the samples 20000, 800 and 700. Row 3 matches 650 <
        // 700 and 650 >= 600, so it becomes "You", and row 4 continues with 600. The bands for
        // rows 0 to 9 cover every score without overlap, so exactly one of those rows is the
        // player's.
        for (int i = 0; i < scoreObjects.Count; i++)
        {
            if (IsUserScorePosition(i, userScore))
            {
                scoreObjects[i].Name = "You";
                scoreObjects[i].Score = userScore;
                scoreObjects[i].Background = userScoreTexture;
            }
            else
            {
                scoreObjects[i].Name = fakeNames[fakeIndex];
                scoreObjects[i].Score = fakeOrderedScores[fakeIndex];
                scoreObjects[i].Background = fakeScoreTexture;
                fakeIndex++;
            }
        }
    }

    bool IsEmptyTexture(Texture2D texture)
    {
        return true;
    }

    /// <summary>
    /// Row 0 is the player's when reaching the top score; a middle row when below the row above
    /// and at least the current one. Row 9 or later belongs to the player only when below the
    /// lowest score, 100.
    /// </summary>
    bool IsUserScorePosition(int scoreIdToCheck, int userScore)
    {
        if (scoreIdToCheck == 0)
        {
            return userScore >= fakeOrderedScores[0];
        }
        else if (scoreIdToCheck >= fakeOrderedScores.Length)
            return userScore < fakeOrderedScores[fakeOrderedScores.Length - 1];
        else
        {
            if (userScore < fakeOrderedScores[scoreIdToCheck - 1] &&
              userScore >= fakeOrderedScores[scoreIdToCheck])
                return true;
        }

        return false;
    }

    public void OnGameCenterClicked()
    {
        Social.SocialManager.LoadLeaderboardScores();
    }

    private void OnGameCenterScoresLoaded(IScore[] scores)
    {
        for (int i = 0; i < scores.Length; i++)
        {
            // Only the first entry with the user's id is used; if none matches, the rows keep
            // their previous values.
            if (scores[i].userID == Manager<Social.SocialManager>.Instance.User.id)
            {
                Debug.Log("Game Center - Player score found");
                LoadFakeLeaderboard((int)scores[i].value);
                return;
            }
        }
    }

    public override void Back()
    {
        base.Back();
        UIManager.ShowView(typeof(MenuScreen), ViewLayers.Main);
    }
}
