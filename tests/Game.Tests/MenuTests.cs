/*
 * Drives the menu scene by typed taps, waits and slides from a fresh boot, and checks the printed
 * text, the loaded scenes and the saved state. Most tests first call Menu, which waits until scene
 * 1 is up, then Buy to own and select a truck; truck 1 costs 2500 and leaves 2500 of the starting
 * 5000. State is often set directly through PlayerPrefs or DataController to reach a case quickly.
 * A second Menu call reboots on the same prefs file to show what persists, and Paid completes a
 * store purchase from test code.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The menu scene's jobs, played by taps from a fresh start with 5000 points.</summary>
public class MenuTests : GameTest
{
	/// <summary>Buys truck <paramref name="id"/> in the shop and returns to the main menu.</summary>
	static string Buy(int id) =>
		Do("tap Shop", "wait 1", "tap Trucks", "wait 2", "tap Truck" + id, "tap BuyTruck", "tap ThirdBack", "wait 1", "tap Back", "wait 2");

	/// <summary>
	/// Read afresh on each use, so it follows whichever truck is selected at that moment.
	/// </summary>
	static TruckInventory Truck => DataController.Instance.SelectedTruck();

	/// <summary>
	/// Sets the balance directly, so a price check can be made to pass or fail without buying
	/// anything first.
	/// </summary>
	static void Points(int points) => PlayerPrefs.SetInt("Points", points);

	/// <summary>
	/// GameObject.Find returns only active objects, so this tells whether the named object is
	/// showing now.
	/// </summary>
	static bool Shown(string name) => GameObject.Find(name) != null;

	/// <summary>
	/// Empty when the message box is hidden, so a test can assert that no message is up.
	/// </summary>
	static string Msg => Message.instance.MessageBox.activeSelf ? Message.instance.Msg.text : "";

	[Fact]
	public void QuickRaceChecksServiceThenLoadsTheRaceAndWearsTheTruck()
	{
		Menu();
		Buy(1);
		Do("tap Races", "wait 1");
		// With no fuel the race is refused with a service message instead of loading.
		Truck.Fuel = 0;
		Assert.Contains("Msg: Truck needs Service. Go to Service menu", Do("tap QuickRace"));
		// 16 passes the service check, and the quick race asks for a fee of 0.
		Truck.Fuel = 16;
		Assert.Contains("Msg: The entry fee for  this race is 0 Coins", Do("tap OkButton", "wait 1", "tap QuickRace"));
		// Confirming loads race scene 2 without printing a new balance, since nothing was charged.
		var shown = Do("tap RaceYes", "wait 3");
		Assert.Contains("loadingText: Loading....", shown);
		Assert.DoesNotContain("PointsText", shown);
		Assert.Contains(2, SceneManager.Loaded);
		Assert.Equal(GameCategory.Normal, GameManager.Instance.gameType);
		// Once the race starts, the truck holds fuel 12, engine oil 20 and gear oil 30.
		Assert.Equal((12, 20, 30), (Truck.Fuel, Truck.EngineOil, Truck.GearOil));
	}

	[Fact]
	public void EventRaceShowsItsInfoChecksClassAndPartsAndTakesTheFee()
	{
		Menu();
		Buy(1);
		var shown = Do("tap Races", "wait 1", "tap Race2");
		// Tapping a race entry fills in its panel and asks to confirm the fee at once.
		Assert.Contains("RaceName: 175 FEET", shown);
		Assert.Contains("RaceClass: CLASS: ProStock", shown);
		Assert.Contains("RaceFee: ENTRY FEE: 150  PAYOUT: 350", shown);
		Assert.Contains("Msg: The entry fee for  this race is 150 Coins", shown);
		// Race5 needs ProStreet class, which truck 1 does not have.
		Assert.Contains("Msg: You must have  ProStreet Class", Do("tap Race5"));
		shown = Do("tap Race3");
		// Race3 takes any class but needs the listed parts, which the new truck lacks.
		Assert.Contains("RaceClass: CLASS: ANY  NEEDS: Turbo_InterCooler", shown);
		Assert.Contains("Msg: You must upgrade your inventory", shown);

		// 100 points is below the 150 fee, so the race is refused and scene 2 never loads.
		Points(100);
		Assert.Contains("Msg: You do not have enough points", Do("tap Race2", "tap RaceYes", "wait 3"));
		Assert.DoesNotContain(2, SceneManager.Loaded);
		Points(1000);
		// 1000 minus the 150 fee leaves 850.
		Assert.Contains("PointsText: 850 PTS", Do("tap OkButton", "wait 1", "tap Race2", "tap RaceYes"));
		// LevelID follows the race entry tapped, here Race2.
		Assert.Equal(2, GameManager.Instance.LevelID);
	}

	[Fact]
	public void AmericanForceRaceNeedsTruckSevenAndWonRacesShowVictory()
	{
		Menu();
		// Enough to buy truck 6 and the 7000-point truck 7.
		Points(100000);
		Buy(6);
		Do("tap Races", "wait 1");
		// Owning truck 6 still does not open Race9.
		Assert.Contains("Msg: You must have American force Truck and  ProStreet Class", Do("tap Race9"));
		Assert.False(Shown("VictoryImage"));
		Do("tap OkButton", "tap Back", "wait 2");
		// Once truck 7, American Force, is bought and selected, Race9 only asks for its 700 fee.
		Buy(7);
		Assert.Contains("Msg: The entry fee for  this race is 700 Coins", Do("tap Races", "wait 1", "tap Race9"));

		// Marks Race9 won in data; the Menu reboot shows the result is read back at start.
		DataController.Instance.VictoryComplete(9);
		Menu();
		Do("tap Races", "wait 1", "tap Race9");
		// The victory image shows for the won race only and hides again when another entry is
		// tapped.
		Assert.True(Shown("VictoryImage"));
		Do("tap Race8");
		Assert.False(Shown("VictoryImage"));
	}

	[Fact]
	public void CareersOpenInOrderTakeTheFeeAndAWinUnlocksTheNext()
	{
		Menu();
		Buy(1);
		// Only the first career is open at start; a locked one reports it is not interactable
		// instead of opening.
		Assert.Contains("Career2 is not interactable", Do("tap Races", "wait 1", "tap Career2"));
		// checkMap then refreshes the career buttons from the saved unlocks.
		DataController.Instance.UnlockCareer(1);
		CareerManager.Instance.checkMap();
		Assert.Contains("CareerName: CLUB CAREER", Do("tap Career2"));
		// Unlocking career 1 opens Career2 only; Career3 stays locked.
		Assert.Contains("Career3 is not interactable", Do("tap Career3"));

		var shown = Do("tap Career1", "tap CareerRace");
		Assert.Contains("CareerName: ROOKIE CAREER", shown);
		Assert.Contains("CareerFee: ENTRY FEE: 200", shown);
		Assert.Contains("CareerAward: AWARD: 600", shown);
		// 2500 left after truck 1, minus the 200 fee, gives 2300.
		Assert.Contains("PointsText: 2300 PTS", Do("tap PlayCareer", "wait 3"));
		Assert.Equal(GameCategory.Career, GameManager.Instance.gameType);
		Assert.Contains(2, SceneManager.Loaded);
	}

	[Fact]
	public void DailyRaceTakesOnlyTheWeekdaysClass()
	{
		Menu();
		Buy(1);
		Do("tap Races", "wait 1");
		// The accepted class depends on the weekday, so the expected outcome is worked out from
		// the clock.
		var day = DateTime.Now.DayOfWeek;
		// Monday, Wednesday and Friday take any class; Tuesday takes ProStock, Thursday ProStreet,
		// Saturday SuperStreet and Sunday ProDiesel.
		bool Allowed(TruckCategory c) => day == DayOfWeek.Monday || day == DayOfWeek.Wednesday || day == DayOfWeek.Friday
			|| c == (day == DayOfWeek.Tuesday ? TruckCategory.ProStock : day == DayOfWeek.Thursday ? TruckCategory.ProStreet
				: day == DayOfWeek.Saturday ? TruckCategory.SuperStreet : TruckCategory.ProDiesel);
		var classes = new[] { TruckCategory.ProStock, TruckCategory.ProStreet, TruckCategory.SuperStreet, TruckCategory.ProDiesel };
		// On an open day no class is refused and this loop runs zero times.
		foreach (var c in classes.Where(c => !Allowed(c)))
		{
			// Changes the selected truck's class in place instead of buying a truck of each class.
			Truck._tc = c;
			Do("tap DailyRace");
			Assert.Equal("YOU MUST HAVE RIGHT CLASS TRUCK TO ENTER THIS RACE", Msg);
			Do("tap OkButton", "wait 1");
		}
		// The first accepted class; on an open day that is ProStock.
		Truck._tc = classes.First(Allowed);
		Do("tap DailyRace", "wait 3");
		Assert.Equal(GameCategory.Daily, GameManager.Instance.gameType);
		Assert.Contains(2, SceneManager.Loaded);
	}

	[Fact]
	public void ShopShowsTrucksAndWheelsAndSellsATruckForPoints()
	{
		Menu();
		// Services needs an owned truck, so without one it points to the shop.
		Assert.Contains("Msg: Please go to shop and purchase a Truck", Do("tap Services"));
		// Answering yes to the prompt Garage raises opens the shop.
		var shown = Do("wait 1", "tap Garage", "tap YesButton", "wait 2", "tap Truck7");
		Assert.Contains("MenuName: SHOP", shown);
		Assert.Contains("TruckName: American Force", shown);
		Assert.Contains("TruckClass: CLASS: ProStreet", shown);
		Assert.Contains("TruckParts: PARTS: INTERCOOLER, PUMP, TURBO", shown);
		Assert.Contains("TruckPrice: 7000 POINTS", shown);
		Assert.True(Shown("ThreeTruckDeal"));
		// 7000 is above the starting 5000; the failed buy leaves FirstTruckBuy unset.
		Assert.Contains("Msg: You do not have enough points", Do("tap BuyTruck"));
		Assert.False(PlayerPrefs.HasKey("FirstTruckBuy"));

		// Buying the 2500-point truck 1 selects it, shows its model and sets its tag placement.
		shown = Do("tap Truck1", "tap BuyTruck");
		Assert.Contains("PointsText: 2500 PTS", shown);
		Assert.Contains("TruckPrice: SELECTED", shown);
		Assert.True(Shown("Rookie Hauler"));
		Assert.Equal("Placement1", TruckShop.Instance.TruckTagPlacement);

		shown = Do("tap ThirdBack", "wait 1", "tap WheelsButton", "wait 2", "tap Wheel2");
		Assert.Contains("WheelName: Chrome Spokes", shown);
		Assert.Contains("WheelPrice: 800 POINTS", shown);
		// The fitted wheel shows FITTED in place of a price.
		Assert.Contains("WheelPrice: FITTED", Do("tap Wheel1"));
		// A truck tapped as the truck list opens keeps its info open past the list's pending close.
		Do("tap ThirdBack", "wait 1", "tap Trucks", "tap Truck7", "wait 2");
		Assert.True(Shown("TruckInfoPanel"));
		// With a truck owned, Services opens with no message.
		Assert.Contains("MenuName: SERVICES", Do("tap ThirdBack", "wait 1", "tap Back", "wait 2", "tap Services"));
		Assert.Equal("", Msg);
	}

	[Fact]
	public void ServicesRefillForPointsOrForAVideo()
	{
		Menu();
		Buy(1);
		// Wears the selected truck's services directly so the dials have something to refill.
		DataController.Instance.DeductAndSaveServices();
		var shown = Do("tap Services", "wait 1", "tap Fuel", "tap FuelPoints");
		// 75% is 12 of 16, and the points refill costs 150.
		Assert.Contains("FuelDialtxt: 75%", shown);
		Assert.Contains("Price: 150 Points", shown);
		shown = Do("tap RefillFuel");
		// 2500 minus 150 gives 2350.
		Assert.Contains("PointsText: 2350 PTS", shown);
		Assert.Contains("FuelDialtxt: 100%", shown);
		// A second refill on a full tank is refused with a message.
		Assert.Contains("Msg: Fuel is full", Do("tap RefillFuel"));

		// The video path refills at once, from 86.9 to 100%, and prints no balance since no points
		// change.
		shown = Do("tap EngineOil", "tap EngineOilVideo", "tap WatchEngineOilVideo");
		Assert.Contains("EngineOilDialtxt: 86.9", shown);
		Assert.Contains("Price: Video Ad", shown);
		Assert.Contains("EngineOilDialtxt: 100%", shown);
		Assert.DoesNotContain("PointsText", shown);
		// 86.9% is 20 of the full 23.
		Assert.Equal(23, Truck.EngineOil);

		// 100 is below the 275 gear oil price, so the refill is refused and gear oil stays 30.
		Points(100);
		shown = Do("wait 1", "tap GearOil", "tap GearOilPoints", "tap RefillGearOil");
		Assert.Contains("Price: 275 Points", shown);
		Assert.Contains("Msg: You do not have enough points", shown);
		Assert.Equal(30, Truck.GearOil);
	}

	[Fact]
	public void GarageUnlocksByLevelAndClassAndKeepsTheTuning()
	{
		Menu();
		Buy(1);
		// Suspension is locked by class and final drive by level; at XP 0 the player is below
		// level 1.
		Assert.Contains("Msg: Buy Suspension", Do("tap Garage", "wait 1", "tap SUSPENSION"));
		Assert.Contains("Msg: Reach level 1 to unlock this item", Do("tap FINAL DRIVE"));
		var shown = Do("wait 1", "tap ENGINE RPM", "slide MinRpmSlider 800", "slide MaxRpmSlider 4000");
		Assert.Contains("PartName: ENGINE RPM", shown);
		Assert.Contains("MaxValue: 4000", shown);

		// Rebooting on the same prefs file shows the RPM range set by the sliders was saved.
		Menu();
		shown = Do("tap Garage", "wait 1", "tap ENGINE RPM");
		Assert.Contains("MinValue: 800", shown);
		Assert.Contains("MaxValue: 4000", shown);
		Assert.Equal(4000, TruckShop.Instance.MaxRPM);
		// XP 100 reaches level 1 but not level 2, so FINAL DRIVE opens and SHIFT stays locked.
		PlayerPrefs.SetInt("XP", 100);
		Assert.Contains("PartName: FINAL DRIVE", Do("tap FINAL DRIVE"));
		Assert.Contains("Msg: Reach level 2 to unlock this item", Do("tap SHIFT"));
		// Switching the class to ProStreet opens the suspension part.
		Truck._tc = TruckCategory.ProStreet;
		Assert.Contains("PartName: SUSPENSION", Do("wait 1", "tap SUSPENSION"));
	}

	[Fact]
	public void SoundAndMusicMuteAndUnmuteAndStayMuted()
	{
		Menu();
		Assert.True(SoundManager.Instance.BackgroundMusic.isPlaying);
		Assert.Contains("Msg: Do you want to Mute Music?", Do("tap Music"));
		Do("tap YesButton", "wait 1");
		Assert.False(SoundManager.Instance.BackgroundMusic.isPlaying);
		Assert.Contains("Msg: Do you want to Mute Sound?", Do("tap Sound"));
		// Each setting asks to confirm first, and the prompt reads Mute or UnMute from the current
		// state.
		Assert.Contains("Sound muted", Do("tap YesButton", "wait 1"));

		// After a reboot the music is still off, so the mute was saved.
		Menu();
		Assert.False(SoundManager.Instance.BackgroundMusic.isPlaying);
		Assert.Contains("Msg: Do you want to UnMute Music?", Do("tap Music"));
		Do("tap YesButton", "wait 1");
		Assert.True(SoundManager.Instance.BackgroundMusic.isPlaying);
		Assert.Contains("Msg: Do you want to UnMute Sound?", Do("tap Sound"));
		Assert.Contains("Msg: Is Joystick?", Do("tap NoButton", "wait 1", "tap Controller"));
		// The controller prompt asks about joystick, and answering yes prints Tilt.
		Assert.Contains("Tilt", Do("tap YesButton"));
	}

	/// <summary>
	/// Stores the bonus day and a last-claim time that lies ago in the past, for the next Menu boot
	/// to read.
	/// </summary>
	static void Bonus(int day, TimeSpan ago)
	{
		PlayerPrefs.Reload();
		PlayerPrefs.SetInt("SavedDay", day);
		PlayerPrefs.SetString("SavedTime", (DateTime.Now - ago).ToString());
	}

	[Fact]
	public void DailyBonusCountsDownPaysEachDayAndResetsAfterTwoDays()
	{
		// 3h20m10s is under a day, so no reward; the countdown is 24h minus that, 20:39:50, less
		// the seconds the boot takes, hence 20:39:40 to 20:39:59.
		Bonus(0, new TimeSpan(3, 20, 10));
		Menu();
		Assert.Matches(@"TimeRemain: TIME REMAINS:  \| 20:39:[45]\d", Do("tap DailyBonusButton"));
		Assert.Equal("", Msg);

		// Just over a day since the claim pays day 0's 100 on boot: 5000 + 100 = 5100.
		Bonus(0, new TimeSpan(1, 0, 0, 5));
		Menu();
		Assert.Equal("CONGRATULATIONS! YOU GOT 100 AS DAILY BONUS REWARD", Msg);
		Assert.Contains("PointsText: 5100 PTS", Do("tap DBButton"));
		var shown = Do("wait 2", "tap DailyBonusButton");
		Assert.Contains("DayTitle: DAY 2", shown);
		// Day 2's next reward is 150.
		Assert.Contains("RewardText: NEXT BONUS:  | 150 POINTS", shown);
		Assert.Equal("", Msg);

		// Day 1 claimed over a day ago pays 150: 5100 + 150 = 5250, since points carry over in the
		// kept prefs file.
		Bonus(1, new TimeSpan(1, 0, 0, 5));
		Menu();
		Assert.Contains("PointsText: 5250 PTS", Do("tap DBButton"));

		// More than two days since the claim resets the streak: SavedDay is removed and day 1
		// shows again.
		Bonus(3, new TimeSpan(2, 1, 0, 0));
		Assert.Contains("Deactivate", Menu());
		Assert.False(PlayerPrefs.HasKey("SavedDay"));
		Assert.Contains("DayTitle: DAY 1", Do("tap DailyBonusButton"));
	}

	[Fact]
	public void MilestonesShowMilesAndRacesCompleted()
	{
		Menu();
		// Two calls with 1 give a total of 0.50 miles and 2 races completed.
		DataController.Instance.SaveMileStones(1);
		DataController.Instance.SaveMileStones(1);
		Assert.Contains("TotalMileStone: TOTAL MILES DRIVEN |  | 0.50", Do("tap MileStones", "tap Miles"));
		Assert.Contains("TotalMileStone: TOTAL RACES  COMPLETED |  | 2", Do("tap RacesCompleted"));
	}

	[Fact]
	public void MenusSlideAndEscapeGoesBackOrAsksToQuit()
	{
		Menu();
		Buy(1);
		// Menu positions are read from the controller's RectTransforms to check the slide
		// animations.
		var ui = UnityEngine.Object.FindObjectOfType<UIController>();
		Do("tap Shop", "wait 1", "tap Trucks", "wait 1");
		// An open menu sits at x 0 or less; a closed one slides out to at least 125.
		Assert.True(ui.ThirdMenu.anchoredPosition.x <= 0);
		Do("key Escape", "wait 1");
		Assert.True(ui.ThirdMenu.anchoredPosition.x >= 125);
		Assert.False(Shown("TruckList"));
		// Escape backs out one level at a time; from the main menu it asks to quit.
		Assert.Contains("MenuName: MAIN MENU", Do("key Escape", "wait 1"));
		Assert.True(ui.SecondMenu.anchoredPosition.x >= 125);
		Assert.Equal(0f, ui.MainMenu.anchoredPosition.x, 0.01f);
		Assert.Contains("Msg: Are you sure you want to quit?", Do("wait 1", "key Escape"));

		// The main camera moves near (2, 1, -4) for the engine RPM part and returns near the
		// origin on Back.
		var camera = Camera.main.transform;
		Do("tap NoButton", "tap Garage", "wait 1", "tap ENGINE RPM", "wait 2");
		Assert.True(Vector3.Distance(camera.position, new Vector3(2, 1, -4)) < 0.2f);
		Do("tap Back", "wait 2");
		Assert.True(camera.position.magnitude < 0.2f);
	}

	/// <summary>Test code alone plays a paying store: it hands the purchase the stand-in declined to ProcessPurchase.</summary>
	static string Paid(IAPManager iap, string sku)
	{
		// The static controller kept by IAPManager holds the product list used to look up the sku.
		var store = (IStoreController)typeof(IAPManager).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		iap.ProcessPurchase(new PurchaseEventArgs(store.products.WithID(sku)));
		// A short wait lets the reward print before the text is returned.
		return Do("wait 0.1");
	}

	[Fact]
	public void StorePaysOutOnlyWhenPaid()
	{
		Menu();
		Buy(1);
		// Tapping a points pack asks to confirm the price first.
		Assert.Contains("Msg: Are you sure you want to buy 6800 points for $1.99", Do("tap Shop", "wait 1", "tap PointsButton", "tap Points1"));
		var shown = Do("tap IAPButton");
		// The store declines the purchase, so no balance line is printed.
		Assert.Contains("PaymentDeclined", shown);
		Assert.DoesNotContain("PointsText", shown);
		var iap = UnityEngine.Object.FindObjectOfType<IAPManager>();
		shown = Paid(iap, "points6800ddrp");
		// 2500 + 6800 = 9300, and the purchase is logged as an Adjust event.
		Assert.Contains("PointsText: 9300 PTS", shown);
		Assert.Contains("Adjust event", shown);
		Assert.Contains("Msg: Are you sure you want to buy the <b>Turbo</b> for <b>$0.99</b>?", Do("wait 1", "tap Turbo"));
		Assert.Contains("PaymentDeclined", Do("tap TurboIAPButton"));
		Assert.Equal(0, Truck._Turbo);
		// Paying for the Turbo product sets the selected truck's Turbo part.
		Paid(iap, ShopInventory.Instance.TurboIAp);
		Assert.Equal(1, Truck._Turbo);
		Assert.False(TruckShop.Instance.Check3Trucks());
		Do("wait 1", "tap ThreeTruckDeal", "tap IAPTrucksButton");
		// Paying for the deal gives all three trucks, and after a reboot the shop no longer shows
		// the deal.
		Paid(iap, "3truckdealddrp");
		Assert.True(TruckShop.Instance.Check3Trucks());
		Menu();
		Do("tap Shop");
		Assert.False(Shown("ThreeTruckDeal"));
	}
}
