/*
 * Exercises the SDK wrappers through the game test harness: Play Games scores, achievements and
 * events, the Facebook menu answers while signed out, the Adjust event sent with the shipped
 * config, parsing of a Base64 JSON config key, and the Java bridge calls of NativeUtils. Menu and
 * Do from GameTest drive the screens and return what is shown. Load reads the config asset and
 * routes Debug output into a StringBuilder so a test can check the log. The bridge test registers
 * canned Java answers and hands each one null again in a finally block.
 */
using System;
using System.Text;
using DravaRio;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using Xunit;

public class SdkTests : GameTest
{
	/// <summary>
	/// Used both to post scores and in the expected leaderboard text.
	/// </summary>
	const string Board = "YOUR_PRO_STOCK_LEADERBOARD_ID";

	/// <summary>
	/// Encodes JSON as UTF-8, then as Base64, which is the form configKey takes; for example "{}"
	/// becomes "e30=".
	/// </summary>
	static string Key(string json) => Convert.ToBase64String(Encoding.UTF8.GetBytes(json));

	/// <summary>
	/// Prod and sandbox values differ for Swrve and AWS, so each assertion shows which block a
	/// getter read.
	/// </summary>
	const string FullKey = @"{""config_version"":""3"",""tp_api_key"":""tpk"",
		""attribution"":{""adjust_android"":{""app_token"":""atok"",""custom_event"":""cev""}},
		""customersupport"":{""app_id"":{""android"":""hs1""}},
		""crm"":{""swrve"":{""prod"":{""app_id"":{""android"":""11""},""api_key"":{""android"":""pk""}},
		                    ""sandbox"":{""app_id"":{""android"":""12""},""api_key"":{""android"":""sk""}}}},
		""analytics"":{""awsma"":{""prod"":{""app_id"":""awsp""},""sandbox"":{""app_id"":""awss""}}}}";

	static (DravaRioSDKConfig, StringBuilder) Load()
	{
		var log = new StringBuilder();
		// The sink is replaced on every call, so a second Load starts an empty log.
		Debug.Sink = s => log.AppendLine(s);
		return (DravaRioSDKConfig.LoadFromResources(), log);
	}

	[Fact]
	public void PlayGamesPostsScoresAchievementsAndEvents()
	{
		Menu();
		var ps = PlayServices.Instance;
		// Rank1 is expected to read 1100, the lowest of the four posted scores, while Rank2 and
		// Rank3 stay "Loading...".
		foreach (var t in new[] { 1250, 1100, 1320, 1400 }) ps.ScorePost(t, Board);
		ps.LoadScore(Board);
		Assert.Equal(("1100", "Loading...", "Loading..."), (ps.Rank1, ps.Rank2, ps.Rank3));
		// Another board holds only its own score.
		ps.ScorePost(900, "YOUR_DAILY_MONDAY_LEADERBOARD_ID");
		ps.LoadScore("YOUR_DAILY_MONDAY_LEADERBOARD_ID");
		Assert.Equal(("900", "Loading...", "Loading..."), (ps.Rank1, ps.Rank2, ps.Rank3));
		ps.PostAchievement("ACH1");
		ps.RevealAchievement("ACH2");
		ps.IncrementEvent("EV1");
		// Opening both screens shows what was posted, and the shown text also carries the Adjust
		// event.
		var shown = Do("tap LeaderboardButton", "tap AchievementButton");
		Assert.Contains("Adjust event abc123", shown);
		Assert.Contains("Play Games event EV1 = 1", shown);
		Assert.Contains("Leaderboard " + Board + ": 1. 1100\n", shown);
		Assert.Contains("Achievements: ACH1 unlocked, ACH2 revealed", shown);
		// A stale success still counts as success, and a timeout does not.
		Assert.True(CommonTypesUtil.StatusIsSuccess(ResponseStatus.SuccessWithStale));
		Assert.False(CommonTypesUtil.StatusIsSuccess(ResponseStatus.Timeout));
	}

	[Fact]
	public void FacebookMenusShowSignedOutAnswers()
	{
		Menu();
		Assert.Contains("Facebook: Error Response: user is not logged in", Do("gui Refresh Access Token"));
		var shown = Do("gui Log FB App Event");
		Assert.Contains("FB app event fb_mobile_achievement_unlocked {fb_description: Clicked 'Log AppEvent' button}", shown);
		Assert.Contains("facebook.com/analytics/", shown);
		Assert.Contains("Facebook: Success Response: {\"url\":\"\"}", Do("gui Get App Link"));
		Assert.Contains("Facebook: Success Response: {\"url\":\"\"}", Do("gui Fetch Deferred App Link"));
		// The product typed here is the one Call Pay then reports as not paid.
		Do("type Product: coins100");
		Assert.Contains("not paid: 1 x 'coins100'", Do("gui Call Pay"));
		// The look output keeps the status lines set by the calls above.
		var look = Do("look");
		Assert.Contains("AppEvents status: Logged FB.AppEvent", look);
		Assert.Contains("Pay status: Error - Check log for details", look);
	}

	[Fact]
	public void DravarioSendsTheShippedConfigsAdjustEvents()
	{
		// The asset must be valid before its tutorial token is compared with the sent event.
		var (asset, _) = Load();
		Assert.True(asset.IsValid);
		Menu();
		Dravario.Instance.SampleSendAdjustEvent(Dravario.Instance.tutorialEventId);
		Assert.Contains("Adjust event " + asset.AdjustTutorialComplete, Do("wait 0.1"));
	}

	[Fact]
	public void ConfigKeyParsing()
	{
		var (cfg, log) = Load();
		// systemId is expected back as TpSystemId, and sandbox values are read because SandboxMode
		// comes out true.
		cfg.InitFromConfigKeyString(new GameConfigInfo { configKey = Key(FullKey), systemId = "sys", gameName = "g", gameIdAbbr = "gg" });
		Assert.Equal(("3", "tpk", "atok", "cev", "hs1", "sys"), (cfg.ConfigVersion, cfg.TpApiKey, cfg.AdjustAppToken, cfg.AdjustCustomEvent, cfg.HelpshiftAppId_CurrentPlatform, cfg.TpSystemId));
		Assert.Equal((true, 12, "sk", "awss"), (cfg.SandboxMode, cfg.SwrveAppId, cfg.SwrveApiKey, cfg.AwsAppId));
		// Leaving sandbox switches the Swrve and AWS getters to the prod values without parsing
		// again.
		cfg.SetSandboxMode(false);
		Assert.Equal((11, "pk", "awsp"), (cfg.SwrveAppId, cfg.SwrveApiKey, cfg.AwsAppId));
		Assert.Contains("swrve app id: 11\n", cfg.ToString());

		// Not Base64, then not JSON: logged, and the fields stay as they were.
		foreach (var bad in new[] { "%%not-base64%%", Key("{not json") })
		{
			// The log is cleared so each bad key's message is checked on its own.
			log.Clear();
			cfg.InitFromConfigKeyString(new GameConfigInfo { configKey = bad, systemId = "other" });
			Assert.Contains("ConfigKey parsing failed", log.ToString());
			// SandboxMode is still false from SetSandboxMode, and systemId "other" was not
			// applied.
			Assert.Equal(("tpk", "sys", false), (cfg.TpApiKey, cfg.TpSystemId, cfg.SandboxMode));
		}

		// No CRM block: warned eight times, and the shipped asset's Swrve values stay.
		(cfg, log) = Load();
		int swrve = cfg.SwrveAppId;
		cfg.InitFromConfigKeyString(new GameConfigInfo { configKey = Key(@"{""attribution"":{""adjust_android"":{""app_token"":""atok""}}}") });
		// Splitting on the message gives one more piece than there are matches, so eight warnings
		// give nine pieces.
		Assert.Equal(8, log.ToString().Split("CRM system settings not included").Length - 1);
		Assert.Equal(swrve, cfg.SwrveAppId);
		// A nonzero value makes the equality above meaningful.
		Assert.NotEqual(0, swrve);

		// No tp api key: invalid, and said so.
		Assert.False(cfg.IsValid);
		Assert.Contains("Config is invalid", log.ToString());
	}

	[Fact]
	public void NativeUtilsThroughTheJavaBridge()
	{
		const string info = "com.dravario.unitytools.NativeAppInfo", support = "com.dravario.unitytools.UnitySupport",
			player = "com.unity3d.player.UnityPlayer", ads = "com.google.android.gms.ads.identifier.AdvertisingIdClient";
		var (_, log) = Load();
		// Off a phone: getters return the escaped error, the GAID is empty, the rest throw.
		Assert.Equal("java.lang.ClassNotFoundException%3A+" + info, NativeUtils.GetAndroidID());
		Assert.Equal("", NativeUtils.GetGoogleAdvertisingIdSynchronous());
		Assert.Throws<AndroidJavaException>(() => NativeUtils.UnityIsReady());

		// Holds the arguments of the most recent notification or alert call.
		object[] last = null;
		var answers = new (string, string, Func<object[], object>)[] {
			(player, "currentActivity", a => null),
			(info, "getAndroidId", a => "id 1&2"),
			(info, "getVersionName", a => "1.0 beta"),
			(info, "getCompleteDeviceInfo", a => "{\"a\": 1}"),
			(support, "scheduleLocalNotification", a => { last = a; return 7; }),
			(support, "showAlert", a => { last = a; return null; }),
			(ads, "getAdvertisingIdInfo", a => new AndroidJavaObject("gaid.Info")),
			("gaid.Info", "getId", a => "gaid-1") };
		foreach (var (c, m, f) in answers) AndroidJavaClass.Answer(c, m, f);
		try
		{
			// "id 1&2" is escaped to "id+1%262".
			Assert.Equal("id+1%262", NativeUtils.GetAndroidID());
			// The default call escapes the version, while false returns it raw.
			Assert.Equal(("1.0+beta", "1.0 beta"), (NativeUtils.GetAppVersion(), NativeUtils.GetAppVersion(false)));
			Assert.Equal("{\"a\": 1}", NativeUtils.GetCompleteAndroidDeviceInfo());
			// getBundleId has no answer, so the error text is returned.
			Assert.Contains("NoSuchMethodError", NativeUtils.GetBundleId(false));
			Assert.Equal(7, NativeUtils.ScheduleLocalNotification("T", "M", 60));
			// The null currentActivity goes first, then title, message and delay.
			Assert.Equal(new object[] { null, "T", "M", 60 }, last);
			NativeUtils.ShowNativeAlert(new DialogConfig("Hi", "Sure?", "Yes", "No"));
			// The dialog travels as JSON in the second argument.
			Assert.Contains("\"pos_btn_label\":\"Yes\"", (string)last[1]);
			// The GAID comes from getId on the object returned by getAdvertisingIdInfo.
			Assert.Equal("gaid-1", NativeUtils.GetGoogleAdvertisingIdSynchronous());
			Assert.Contains("Got GAID: gaid-1", log.ToString());
		}
		finally
		{
			foreach (var (c, m, _) in answers) AndroidJavaClass.Answer(c, m, null);
		}
	}
}
