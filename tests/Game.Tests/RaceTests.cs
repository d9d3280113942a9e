/*
 * Enters the race scene from the menu and checks truck setup, the countdown, driving, the result
 * and its payout, and the effect scripts. Enter marks the chosen truck bought and selected in
 * data, plays the taps and waits for scene 2. Quick uses the quick race with its 0 fee, and Drive
 * waits out the countdown, holds the throttle and runs 28 seconds to the result. Payouts show on
 * the result screen but reach ShopInventory only after Continue.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The race scene and its particle effects, entered from the menu by taps.</summary>
public class RaceTests : GameTest
{
	static GamePlayController Game => GamePlayController.Instance;

	/// <summary>
	/// Compares within 0.01 and prints both vectors on failure.
	/// </summary>
	static void Near(Vector3 a, Vector3 b) => Assert.True(Vector3.Distance(a, b) < 0.01f, a + " vs " + b);

	/// <summary>Selects the truck as bought, enters a race by the taps and waits until scene 2 is up.</summary>
	static string Enter(int truck, params string[] taps)
	{
		Menu();
		PlayerPrefs.SetInt("FirstTruckBuy", 1);
		foreach (var t in DataController.Instance.Get_Data())
		{
			// The |= keeps earlier purchases while adding this one; selection goes to this truck
			// alone.
			t._isbought |= t._TruckId == truck;
			t._isselected = t._TruckId == truck;
		}
		// The 2 second wait lets scene 2 finish loading before the check.
		var shown = Do(taps) + Do("wait 2");
		Assert.Contains(2, SceneManager.Loaded);
		return shown;
	}

	static string Quick(int truck = 1) => Enter(truck, "tap Races", "tap QuickRace", "tap RaceYes");

	/// <summary>Waits out the countdown, holds the throttle and runs until the result shows.</summary>
	static string Drive(float throttle) => Do("wait 3", "slide ThrottleSlider " + throttle, "wait 28");

	[Fact]
	public void RaceSetsUpTheTrucksAndCountsDown()
	{
		var shown = Quick() + Do("wait 3");
		Assert.Contains("gamesstartsintxt: 2", shown);
		Assert.Contains("gamesstartsintxt: 1", shown);
		Assert.Matches(@"RaceTimertxt: 0\d\.\d\d", shown);
		Assert.True(Game.CanDrive);
		// Truck 1's model is spawned as a clone under the body container, with one AI opponent.
		Assert.Equal("Rookie Hauler(Clone)", Game.TruckBodyContainer.transform.GetChild(0).name);
		Assert.Equal(1, Game.AIBodyContainer.transform.childCount);
		Assert.Equal(2600, Game.VehicleRoot.GetComponent<Rigidbody>().mass);
		// Each wheel shows only its first child model.
		Assert.All(Game.Wheels, w => Assert.Equal(new[] { true, false, false, false },
			w.transform.Cast<Transform>().Select(c => c.gameObject.activeSelf)));
	}

	[Theory]
	[InlineData(1, 0, 0, 1)]   // ProStock, Placement1
	[InlineData(5, 0, 1, 5)]   // ProStock, Placement5
	[InlineData(9, 1, 3, 3)]   // ProStreet, Placement3
	[InlineData(16, 2, 6, 4)]  // ProDiesel, Placement4
	public void MufflerAndPlacementFollowClassAndTag(int truck, int muffler, int smoke, int placement)
	{
		// Each row gives the truck id, the muffler index left active, the smoke placement it
		// matches and the 1-based truck placement, hence placement - 1.
		Quick(truck);
		for (int i = 0; i < 3; i++) Assert.Equal(i == muffler, Game.Mufflers[i].activeSelf);
		Near(Game.SmokePlacements[smoke].position, Game.Mufflers[muffler].transform.position);
		var place = Game.TruckPlacements[placement - 1].transform;
		Near(place.position, Game.TruckBodyContainer.transform.GetChild(0).position);
		// The four wheel colliders match the placement's first child's children in order.
		for (int w = 0; w < 4; w++) Near(place.GetChild(0).GetChild(w).position, Game.WheelCollidersPlacement[w].transform.position);
	}

	[Fact]
	public void ThrottleDrivesTheTruckAndTheAiRunsAtItsSpeed()
	{
		Quick();
		var car = Game.VehicleRoot.GetComponent<CarController>();
		Do("slide ThrottleSlider 1", "wait 1");
		// One second in, the truck has not moved and the rear light is 8; three seconds later it
		// drives and the light is 4.
		Assert.Equal(0f, car.transform.position.z, 3);
		Assert.Equal(8f, car.lighting.rearLeft.intensity);
		var shown = Do("wait 3");
		Assert.True(car.transform.position.z > 1);
		Assert.True(car.transmission.gear >= 1 && car.engine.currentRpm > car.engine.minRpm);
		Assert.True(car.engine.sound.pitch > 1 && car.engine.sound.volume > 0.3f);
		Assert.Equal(4f, car.lighting.rearLeft.intensity);
		Assert.True(BlurredTires.blend > 0);
		Assert.Equal(3f, Game.Mufflers[0].GetComponentInChildren<ParticleSystem>().startSize);
		Assert.Matches(@"playerFeet: [1-9]\d* Ft", shown);
		// The AI's distance is its speed times 0.447 times the race time, checked to one decimal
		// place.
		Assert.Equal(Game.AIVehicleSpeed * 0.447f * Game.RaceTimeCounter, GameObject.FindWithTag("AICar").transform.position.z, 1);

		// Past the weight markers and the line the flags clear and the screen fades.
		Do("tap CameraButton", "wait 12");
		Assert.False(GameManager.Instance.VisualWeightMove);
		Assert.True(FadeOutScript.Instance.GetComponent<CanvasGroup>().alpha < 1);

		// The camera view chosen is kept for the next race.
		Do("wait 3", "tap Continue", "tap QuickRace", "tap RaceYes", "wait 2");
		Assert.Equal(1, GamePlayCameraPositions.Instance._newpos);
	}

	[Fact]
	public void CrossingFirstPassesAndPaysOnUnload()
	{
		Enter(1, "tap Races", "tap Race1", "tap RaceYes");
		// Balance before the result; it must stay the same until Continue.
		int points = ShopInventory.Instance.Points;
		var shown = Drive(1);
		Assert.Contains("PRSuccessTxt: PASS", shown);
		Assert.Contains("Points: 250", shown);
		Assert.Equal(Color.green, Game.FinishLine.GetComponent<Renderer>().material.color);
		// The game-over call is made once: the stop request it sets stays cleared after.
		Do("wait 1");
		Assert.False(Game.stopcar);
		Assert.Equal(points, ShopInventory.Instance.Points);

		Do("tap Continue");
		Assert.DoesNotContain(2, SceneManager.Loaded);
		// Continue pays 250 and 25 XP, counts one completed race and leaves fuel at 12.
		Assert.Equal(points + 250, ShopInventory.Instance.Points);
		Assert.Equal(25, DataController.Instance.ReturnXP());
		Assert.Equal(1, PlayerPrefs.GetInt("RaceComp"));
		Assert.Equal(12, DataController.Instance.SelectedTruck().Fuel);
		// The board lists the player's time in hundredths as an integer score.
		Assert.Contains("1. " + (int)(Game.PlayerTimer * 100), Do("tap LeaderboardButton"));
		Do("tap Race1");
		Assert.True(GameManager.Instance.VictoryImage.activeSelf);
	}

	[Fact]
	public void AiFirstFailsWithTwentyFivePointsAndNoXp()
	{
		Quick();
		int points = ShopInventory.Instance.Points;
		// At 0.2 throttle the AI crosses first; the loser still gets 25 points but no XP.
		var shown = Drive(0.2f);
		Assert.Contains("PRSuccessTxt: Fail", shown);
		Assert.Contains("Points: 25", shown);
		Assert.True(Game.IsAICarWin);
		Assert.Equal(Color.red, Game.FinishLine.GetComponent<Renderer>().material.color);
		Do("tap Continue");
		Assert.Equal(points + 25, ShopInventory.Instance.Points);
		Assert.Equal(0, DataController.Instance.ReturnXP());
	}

	[Fact]
	public void CareerWinAwardsAndOpensTheNextCareer()
	{
		Enter(1, "tap Races", "tap Career1", "tap CareerRace", "tap PlayCareer");
		int points = ShopInventory.Instance.Points;
		Assert.Contains("Points: 600", Drive(1));
		Do("tap Continue");
		Assert.Equal(points + 600, ShopInventory.Instance.Points);
		// A career win marks career result 1 completed.
		Assert.True(DataController.Instance.GetCareerResult()[1].Completed);
	}

	[Fact]
	public void DailyRaceShowsAnOpponentAndPostsToTheDayBoard()
	{
		var day = DateTime.Now.DayOfWeek;
		// Picks a truck for the day's class rule; other days use truck 1.
		int truck = day == DayOfWeek.Thursday ? 6 : day == DayOfWeek.Saturday ? 11 : day == DayOfWeek.Sunday ? 16 : 1;
		// The board name is built from the weekday in upper case.
		var board = "YOUR_DAILY_" + day.ToString().ToUpper() + "_LEADERBOARD_ID";
		Menu();
		// A score posted before the race shows as the top entry while the next rank is still
		// loading.
		PlayServices.Instance.ScorePost(1234, board);
		var shown = Enter(truck, "tap Races", "tap DailyRace");
		Assert.Matches(@"RandomnameTxt: \w+", shown);
		Assert.Contains("Rank1: 1234", shown);
		Assert.Contains("Rank2: Loading...", shown);
		// The daily race pays 0 points.
		Assert.Contains("Points: 0", Drive(1));
		Assert.Contains(board + ": 1.", Do("tap LeaderboardBtn"));
	}

	[Fact]
	public void EffectsReplayBurnOutAndTheDemoPiecesMove()
	{
		Quick();
		var burst = GameObject.Find("StartBurst");
		var parts = burst.GetComponent<ParticleSystem>();
		// Re-enabling the burst restarts it, but particles appear only after one loop step.
		burst.SetActive(false);
		burst.SetActive(true);
		Assert.False(parts.IsAlive(true));
		PlayerLoop.Step();
		Assert.True(parts.IsAlive(true));
		Do("wait 4");
		// A destroyed Unity object tests false, so the burst removes itself within 4 seconds.
		Assert.False(burst);

		var translate = new GameObject("Translate").AddComponent<CFX_Demo_Translate>();
		var random = new GameObject("Random").AddComponent<CFX_Demo_RandomDirectionTranslate>();
		random.gravity = true;
		var center = new GameObject("Center").transform;
		var orbit = new GameObject("Orbit").AddComponent<CFX_Demo_RotateCamera>();
		orbit.rotationCenter = center;
		orbit.transform.position = new Vector3(10, 0, 0);
		Do("wait 1");
		// After 1 second translate has moved 30 along z, random with gravity has fallen 9.81, and
		// the orbit keeps its radius of 10 while leaving the x axis.
		Assert.Equal(30f, translate.transform.position.z, 1);
		Assert.Equal(-9.81f, random.transform.position.y, 1);
		Assert.Equal(10f, orbit.transform.position.magnitude, 2);
		Assert.True(orbit.transform.position.z != 0);

		var help = new GameObject("Help").AddComponent<CFX_InspectorHelp>();
		help.Locked = true;
		// The unlock method is private, so it is found by its ContextMenu label and invoked as the
		// editor menu would.
		typeof(CFX_InspectorHelp).GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
			.Single(m => m.GetCustomAttributes(typeof(ContextMenu), false).Cast<ContextMenu>().Any(c => c.menuItem == "Unlock editing"))
			.Invoke(help, null);
		Assert.False(help.Locked);
	}
}
