/*
 * Fills the race result panel when it becomes active, reading the finished race's state from
 * GamePlayController. A race passes only if the AI did not win and FinishLineCol is set. A pass
 * pays out or unlocks the career by game mode, and a fail shows and grants a fixed 25. The
 * player's time is then posted to a leaderboard chosen by truck category or, in Daily mode, by
 * weekday. Disabling the panel may turn on the interstitial ad.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class ResultScore : MonoBehaviour
{
	public Text Distancegainedtxt;
	public Text Title;
	public Text DistanceTxt;
	public Text PlayerTimerTxt,OPPONENTimerTxt;
	public Text PRTxt;
	public Text PRSuccessTxt;
	public Text Points;
	public int feet;

	public Button LeaderboardBtn;
	private int injectorsRace;
	private TruckCategory _rc;
	private TruckCategory _tc;
	private int TimeToPost;
	private Color DarkGreen;
	public GameObject Techometer;
	private RaceDescription _race;
	string LeaderBoardToShow;
	
	// Start is called before the first frame update
	void Start()
	{
	}

    private void OnEnable()
    {
		// succes starts true and is cleared only in the fail branch, and the Daily branch below
		// reads it.
		GamePlayController.Instance.succes = true;
		Techometer.SetActive(false);
		// Reset here so the reward flag is true only after a pass.
		TruckShop.Instance.isRewardTime = false;
        Title.text = "RACE COMPLETE";
        PlayerTimerTxt.text = GamePlayController.Instance.PlayerTimer.ToString("00.00") + " sec";

		// Opponent time is written only when the AI won; otherwise the text keeps its previous
		// content.
		if (GamePlayController.Instance.IsAICarWin)
		{
			OPPONENTimerTxt.text = GamePlayController.Instance.OpponentTimer.ToString("00.00") + " sec";
		}

		// The leaderboard score is the time in hundredths, truncated: 12.345 s becomes 1234.
		TimeToPost = (int)(GamePlayController.Instance.PlayerTimer * 100);
		PRTxt.text = "RACE:";

		if (!GamePlayController.Instance.IsAICarWin && GamePlayController.Instance.FinishLineCol)
		{
            PRSuccessTxt.text = "PASS";
		    SoundManager.Instance.PlaySoundFx(SoundManager.Instance._CrowdCheer);
            
			// Parses the hex colour into DarkGreen for the player's time on a pass.
			ColorUtility.TryParseHtmlString("#2BA513FF", out DarkGreen);
			PlayerTimerTxt.GetComponent<Text>().color = DarkGreen;
			TruckShop.Instance.isRewardTime = true;
			GamePlayController.Instance.succes = true;
			if (GameManager.Instance.gameType == GameCategory.Normal)
			{
				Points.text = GamePlayController.Instance.rsc.Payout.ToString();

				DataController.Instance.VictoryComplete(GameManager.Instance.LevelID);
				DataController.Instance.SaveMileStones(1);
				// In this file, achievements are checked only after a passed Normal race.
				UnlockAchievements();
			}
			else if (GameManager.Instance.gameType == GameCategory.Career)
			{
				Points.text = GamePlayController.Instance.crd.Award.ToString();
				DataController.Instance.UnlockCareer(CareerManager.Instance.CareerID);
			}
		}
		else
		{
			PlayerTimerTxt.GetComponent<Text>().color = Color.red;
			PRSuccessTxt.text = "Fail";
			GamePlayController.Instance.succes = false;
			Points.text = "25";
			// Credits the same 25 that Points displays on a fail.
			ShopInventory.Instance.AddAmount(25);
		}

		// The time is posted whether the race passed or failed. The button stays visible only in
		// Daily mode, where ShowDailyLeaderBoard opens the board just posted to.
		if (GameManager.Instance.gameType != GameCategory.Daily)
		{
			LeaderboardBtn.gameObject.SetActive(false);
				PostLeaderBoard();
		}
		else
		{
			PostDailyLeaderBoard();
			LeaderboardBtn.gameObject.SetActive(true);
			// On a daily pass, this overrides the text to 0.
			if (GamePlayController.Instance.succes) Points.text = "0";
		}
		// PlayerPrefs keeps the FTUE key between sessions, so the tutorial event is sent once per
		// install.
		if (!PlayerPrefs.HasKey("FTUE"))
		{
			Dravario.Instance.SampleSendAdjustEvent(Dravario.Instance.tutorialEventId);
			PlayerPrefs.SetInt("FTUE", 1);
			PlayerPrefs.Save();
		}
	}

	void PostDailyLeaderBoard()
	{
		// Uses the device's local clock, so the board chosen follows the device's date and time
		// zone.
		switch(System.DateTime.Now.DayOfWeek)
		{
			case System.DayOfWeek.Monday:
				PlayServices.Instance.ScorePost(TimeToPost,"YOUR_DAILY_MONDAY_LEADERBOARD_ID");
				LeaderBoardToShow = "YOUR_DAILY_MONDAY_LEADERBOARD_ID";
			break;
			case System.DayOfWeek.Tuesday:
				PlayServices.Instance.ScorePost(TimeToPost,"YOUR_DAILY_TUESDAY_LEADERBOARD_ID");
				LeaderBoardToShow = "YOUR_DAILY_TUESDAY_LEADERBOARD_ID";
			break;
			case System.DayOfWeek.Wednesday:
				PlayServices.Instance.ScorePost(TimeToPost,"YOUR_DAILY_WEDNESDAY_LEADERBOARD_ID");
				LeaderBoardToShow = "YOUR_DAILY_WEDNESDAY_LEADERBOARD_ID";
			break;
			case System.DayOfWeek.Thursday:
				PlayServices.Instance.ScorePost(TimeToPost,"YOUR_DAILY_THURSDAY_LEADERBOARD_ID");
				LeaderBoardToShow = "YOUR_DAILY_THURSDAY_LEADERBOARD_ID";
			break;
			case System.DayOfWeek.Friday:
				PlayServices.Instance.ScorePost(TimeToPost,"YOUR_DAILY_FRIDAY_LEADERBOARD_ID");
				LeaderBoardToShow = "YOUR_DAILY_FRIDAY_LEADERBOARD_ID";
			break;
			case System.DayOfWeek.Saturday:
				PlayServices.Instance.ScorePost(TimeToPost,"YOUR_DAILY_SATURDAY_LEADERBOARD_ID");
				LeaderBoardToShow = "YOUR_DAILY_SATURDAY_LEADERBOARD_ID";
			break;
			case System.DayOfWeek.Sunday:
				PlayServices.Instance.ScorePost(TimeToPost,"YOUR_DAILY_SUNDAY_LEADERBOARD_ID");
				LeaderBoardToShow = "YOUR_DAILY_SUNDAY_LEADERBOARD_ID";
			break;
		}
	}

	public void UnlockNewAchievements(){
	}
	/// <summary>
	/// LeaderBoardToShow stays null until PostDailyLeaderBoard has run during this panel's
	/// lifetime.
	/// </summary>
	public void ShowDailyLeaderBoard()
	{
		PlayServices.Instance.LeaderBoard_Click(LeaderBoardToShow);
	}
	void PostLeaderBoard()
	{
		_tc = GamePlayController.Instance.TruckCat;
	Debug.Log(_tc+" "+TimeToPost + "GPG");
		// Any category not listed falls to default and posts no score.
		switch (_tc)
		{
			case TruckCategory.ProStock:
				PlayServices.Instance.ScorePost(TimeToPost, "YOUR_PRO_STOCK_LEADERBOARD_ID");
			Debug.Log("ProStockgpg");
				break;
			case TruckCategory.ProStreet:
				PlayServices.Instance.ScorePost(TimeToPost, "YOUR_PRO_STREET_LEADERBOARD_ID");
			Debug.Log("ProStreetgpg");
				break;
			case TruckCategory.SuperStreet:
				PlayServices.Instance.ScorePost(TimeToPost, "YOUR_SUPER_STREET_LEADERBOARD_ID");
			Debug.Log("SuperStreetgpg");
				break;
			case TruckCategory.ProDiesel:
				
				PlayServices.Instance.ScorePost(TimeToPost, "YOUR_PRO_DIESEL_LEADERBOARD_ID");
			Debug.Log("Dieselgpg");
				break;
			
			default:
				break;
		}
	}

	public void UnlockAchievements()
	{
		
		// A missing RaceComp key reads as 0. Only the counts 1, 2, 5 and 10 trigger a call, so
		// each fires only when the stored count equals that value.
		switch (PlayerPrefs.GetInt("RaceComp"))
		{
			case 1:
				PlayServices.Instance.IncrementEvent("YOUR_FIRST_RACE_EVENT_ID");
			PlayServices.Instance.PostAchievement("YOUR_FIRST_RACE_ACHIEVEMENT_ID");
				break;
			case 2:
				// 2 Races Completed
				PlayServices.Instance.IncrementEvent("YOUR_SECOND_RACE_EVENT_ID");
				break;
			case 5:
				// 5 Races Completed
				PlayServices.Instance.PostAchievement("YOUR_FIFTH_RACE_ACHIEVEMENT_ID");
				break;
			case 10:
				// 10 Races Completed
				PlayServices.Instance.PostAchievement("YOUR_TENTH_RACE_ACHIEVEMENT_ID");
				break;
			default:
				
				break;
		}

		// The stored counter goes from 0 to 1 with no post, then from 1 to 2 with the achievement
		// posted. Once it reaches 2, this block no longer runs.
		if (GamePlayController.Instance.HaveTruckInjectors && PlayerPrefs.GetInt("InjectorRaceDone") < 2)
		{
			injectorsRace = PlayerPrefs.GetInt("InjectorRaceDone");
			if (injectorsRace == 1)
			{
				PlayServices.Instance.PostAchievement("YOUR_INJECTOR_ACHIEVEMENT_ID");
			}
			PlayerPrefs.SetInt("InjectorRaceDone", injectorsRace + 1);
			PlayerPrefs.Save();
		}

	}

    private void OnDisable()
    {

        // The interstitial object is switched on only when GameManager has flagged it is time for
        // ads.
        if (GameManager.Instance.timeToDisplayAds)
        { GameManager.Instance.InterstitialAd.SetActive(true); }
    }
	
}
