/*
 * Signs the player in to Google Play Games through Unity's Social API and wraps leaderboard,
 * achievement, event and score calls. Start activates the platform, then tries sign-in immediately
 * and once more five seconds later. The methods that show leaderboard or achievement UI, or
 * increment an event, act only when the local user is authenticated; otherwise they start sign-in
 * and drop the request. LoadScore fills the public Rank1 to Rank3 strings asynchronously, so
 * readers may see old values until the callback runs.
 */
using Facebook.Unity;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using UnityEngine.SocialPlatforms;

public class PlayServices : MonoSingleton<PlayServices>
{
    bool islogin;
    string mStatus;

    [HideInInspector]
    public string Rank1, Rank2, Rank3;
    void Start()
    {
        PlayGamesPlatform.Activate();

        login();
        // Invoke looks the method up by its string name, so renaming login breaks this retry
        // without a compile error.
        Invoke("login", 5);

    }
    public void Awake()
    {
        // Awake runs before any Start, so other scripts can use Instance from their own Start.
        Instance = this;
    }
    public void LeaderBoard_Click(string id)
    {
        if (Social.localUser.authenticated == true)
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI(id);
        }
        else
        {
            login();
        }
    }



    public void login()
    {
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                islogin = true;
            }
            else
            {
                Debug.Log("Login failed");
            }
        });

    }

    public void Achievement_Click()
    {
        if (Social.localUser.authenticated == true)
        {
            Social.ShowAchievementsUI();
        }
        else
        {
            login();
        }
    }
    public void ScorePost(int _score,string _id)
    {
        Social.ReportScore(_score,_id,(bool success) =>
        {
        });
    }
    public void PostAchievement(string id)
    {
        // Progress 100.0 unlocks the achievement, and the callback sends the custom event whether
        // or not the report succeeded.
        Social.ReportProgress(id, 100.0, (bool success) =>
        {
            Dravario.Instance.SampleSendAdjustEvent(Dravario.Instance.customEventId);
        });
    }
    public void RevealAchievement(string id)
    {
        // Progress 0.0 only reveals a hidden achievement without unlocking it.
        Social.ReportProgress(id, 0.0, (bool success) =>
        {
        });
    }
    public void IncrementEvent(string _id)
    {
        if (Social.localUser.authenticated == true)
        {
          
            PlayGamesPlatform.Instance.Events.IncrementEvent(
                _id, 1);
        }
        else
        {
            login();
        }
    }
    public void LoadScore(string LeaderBoardID)
    {
        Social.LoadScores(LeaderBoardID, (IScore[] scores) =>
        {
            // Missing places show "Loading...": with two scores returned, Rank1 and Rank2 get
            // values and Rank3 reads "Loading...".
            if (scores.Length > 0)
            {
                Rank1 = scores[0].formattedValue;
                Rank2 = scores.Length > 1 ? scores[1].formattedValue : "Loading...";
                Rank3 = scores.Length > 2 ? scores[2].formattedValue : "Loading...";
            }
            else
            {
                Rank1 = "Loading...";
                Rank2 = "Loading...";
                Rank3 = "Loading...";
            }
        });
    }

}
