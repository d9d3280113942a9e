/*
 * Plays the networked race from the menu through countdown, driving, result and unload, and checks
 * how local and remote player objects differ. Start buys the given truck with 50000 points and
 * enters Multiplayer from the race entries, waiting 5 seconds through the countdown. Player finds
 * the one spawned player whose isLocalPlayer matches. The finish line test calls OnTriggerEnter
 * directly instead of driving, to choose the order of the two crossings.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using Xunit;

public class NetworkTests : GameTest
{
	/// <summary>From the menu: buys a truck, starts the networked race from the race entries and waits out the countdown.</summary>
	static string Start(int truck = 1)
	{
		Menu();
		PlayerPrefs.SetInt("Points", 50000);
		return Do("tap Shop", "tap Trucks", "tap Truck" + truck, "tap BuyTruck", "tap ThirdBack", "wait 1", "tap Back", "wait 2", "tap Races", "tap Multiplayer", "wait 5");
	}

	/// <summary>
	/// Single throws unless exactly one player matches, so a second local player fails the test.
	/// </summary>
	static Player_NetworkSetup Player(bool local) =>
		Object.FindObjectsOfType<Player_NetworkSetup>().Single(p => p.isLocalPlayer == local);

	static GamePlayController_NetWorking Game => GamePlayController_NetWorking.Instance;

	[Fact]
	public void NetworkedRaceRunsFromTheMenuToTheResultAndBack()
	{
		Menu();
		// Races without an owned truck sends the player to the shop.
		Assert.Contains("Msg: Please go to shop and purchase a Truck", Do("tap Races"));
		var shown = Start(16);
		Assert.Contains("scene 3 (network race) built", shown);
		Assert.Contains("gamesstartsintxt: 2", shown);
		Assert.Contains("gamesstartsintxt: 1", shown);
		Assert.Equal(GameCategory.Multiplayer, GameManager.Instance.gameType);
		Assert.True(Game.CanDrive);
		var truck = Player(true).transform;
		// The spawned truck's engine takes its first power value from the selected truck's saved
		// data.
		Assert.Equal(DataController.Instance.SelectedTruck()._power1, truck.GetComponent<CarController>().engine.powerArray[0]);
		Assert.Equal(truck, GameObject.FindWithTag("Vehicle").transform);
		Assert.True(truck.GetChild(2).GetChild(0).childCount == 8 && truck.childCount > 4);
		Vector3 eye = Camera.main.transform.position - truck.position;
		// The camera must sit over 6 units behind and 4 above the truck.
		Assert.True(eye.z < -6 && eye.y > 4, "camera behind the truck: " + eye);

		// Full throttle for 25 seconds carries the truck past z 349 and over the line first, which
		// turns it green.
		shown = Do("slide ThrottleSlider 1", "wait 25");
		Assert.True(truck.position.z > 349);
		Assert.Equal(Color.green, Object.FindObjectOfType<FinishLine_Networking>().Line.GetComponent<Renderer>().material.color);
		Assert.Contains("PRSuccessTxt: SUCCESSFUL", shown);
		Assert.Matches(@"PlayerTimerTxt: \d\d\.\d\d sec", shown);

		// Unload awards 25 XP, unloads scene 3 and returns to the menu without the truck.
		shown = Do("tap Unload", "wait 2", "look");
		Assert.Equal(25, PlayerPrefs.GetInt("XP"));
		Assert.DoesNotContain(3, SceneManager.Loaded);
		Assert.Contains("Multiplayer", shown);
		Assert.DoesNotContain("Unload", shown);
		Assert.False(GameObject.FindWithTag("Vehicle"));
	}

	[Fact]
	public void OnlyTheLocalPlayerGetsControlsAndCamera()
	{
		Start();
		var local = Player(true);
		Assert.True(local.GetComponent<CarController>().enabled);
		Assert.True(local.transform.GetChild(0).gameObject.activeSelf);
		Assert.True(local.transform.GetChild(1).gameObject.activeSelf);
		Assert.True(local.GetComponentInChildren<Camera>().enabled);
		Assert.True(local.GetComponent<Camera_Networking>());

		var camera = Camera.main.transform;
		camera.position = new Vector3(5, 6, 7);
		// A remote player spawned after the local one must not take the camera, so the moved
		// camera stays at (5, 6, 7).
		var remote = NetworkManager.singleton.SpawnRemote().GetComponent<Player_NetworkSetup>();
		remote.transform.position = new Vector3(3, 0, 100);
		Do("wait 1");
		Assert.False(remote.isLocalPlayer);
		Assert.Equal(new Vector3(5, 6, 7), camera.position);
		Assert.False(remote.GetComponent<Camera_Networking>());
		// The remote player keeps its body but has its controller disabled, its first two children
		// hidden and its one camera off.
		Assert.False(remote.GetComponent<CarController>().enabled);
		Assert.False(remote.transform.GetChild(0).gameObject.activeSelf);
		Assert.False(remote.transform.GetChild(1).gameObject.activeSelf);
		Assert.False(remote.GetComponentsInChildren<Camera>(true).Single().enabled);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void FinishLineColoursByWhoCrossesFirst(bool playerFirst)
	{
		Start();
		var line = Object.FindObjectOfType<FinishLine_Networking>();
		var player = Player(true).GetComponentsInChildren<Collider>().Single(c => c.tag == "Player");
		var other = new GameObject("Other") { tag = "AICar" }.AddComponent<BoxCollider>();
		var colour = line.Line.GetComponent<Renderer>().material;

		// The first collider decides the colour, green for the player and red for an AICar, and
		// starts the timer.
		line.OnTriggerEnter(playerFirst ? player : other);
		Assert.Equal(playerFirst ? Color.green : Color.red, colour.color);
		Assert.Equal(playerFirst, Game.FinishLineCol);
		Assert.True(Game.IsTimerCounter);

		// The second crossing keeps the colour, leaves FinishLineCol true in both orders and stops
		// the timer.
		line.OnTriggerEnter(playerFirst ? other : player);
		Assert.Equal(playerFirst ? Color.green : Color.red, colour.color);
		Assert.True(Game.FinishLineCol);
		Assert.False(Game.IsTimerCounter);
	}
}
