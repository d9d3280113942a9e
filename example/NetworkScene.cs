using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// Scene 3: the networked drag race, which the host loads over the menu, and its menu part: the
/// host object with the player prefab, and the Multiplayer button among the race entries.
/// </summary>
public static class NetworkScene
{
    static GameObject At(string name, GameObject parent, float x, float y, float z, bool active = true)
    {
        var go = Obj(name, parent, active);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>Called at the end of the menu's build. The host outlives loads, and with it its inactive prefab.</summary>
    public static void BuildMenuPart(GameObject raceMenu)
    {
        var host = Obj("NetworkManager", null, false);
        var manager = host.AddComponent<NetworkManager>();
        manager.onlineSceneIndex = 3;
        manager.playerPrefab = PlayerPrefab(host);
        host.SetActive(true);
        Btn("Multiplayer", raceMenu, GameManager.Instance.PlayMultiplayer);
    }

    /// <summary>
    /// The truck each player spawns, children in the order GamePlayController_NetWorking reads them:
    /// level manager, canvas, body, exhaust. Its "Player"-tagged collider is what the finish line sees.
    /// </summary>
    static GameObject PlayerPrefab(GameObject host)
    {
        var car = Obj("NetworkTruck", host, false);
        car.tag = "Vehicle";
        var level = Obj("LevelManager", car, false);

        var canvas = Obj("PlayerCanvas", car, false);
        canvas.AddComponent<CanvasGroup>();
        canvas.AddComponent<FadeOutScript>();
        Txt("RaceTimertxt", Obj("RaceClock", canvas));
        Txt("gamesstartsintxt", canvas);
        var panel = Obj("ResultPanel", canvas, false);
        var result = panel.AddComponent<ResultScore_Networking>();
        result.Title = Txt("Title", panel);
        result.PRTxt = Txt("PRTxt", panel);
        result.PRSuccessTxt = Txt("PRSuccessTxt", panel);
        result.PlayerTimerTxt = Txt("PlayerTimerTxt", panel);
        result.Points = Txt("Points", panel);
        // Leaving the game: pay out and show the menu, then the host stops.
        Btn("Unload", panel, () => { GamePlayController_NetWorking.Instance.Unload(); NetworkManager.singleton.StopHost(); });
        var throttle = Obj("ThrottleSlider", canvas).AddComponent<Slider>();

        var frame = Obj("Frame", Obj("Body", car));
        var wheels = Obj("Wheels", frame);
        for (int i = 0; i < 4; i++)
        {
            var kinds = Obj("WheelKinds", Obj("Wheel" + i, wheels));
            foreach (string name in DataController.WheelNames) Obj(name, kinds);
        }
        for (int p = 0; p < 6; p++)
        {
            var points = Obj("WheelPoints", At("Placement" + (p + 1), frame, 0, 0.1f * p, 0));
            for (int w = 0; w < 4; w++) At("WheelPoint" + w, points, w % 2 * 2 - 1, 0.5f, (w < 2 ? 1 : -1) * (1.5f + 0.1f * p));
        }
        var colliders = Obj("WheelColliders", frame);
        for (int w = 0; w < 4; w++) Obj("WheelCollider" + w, colliders).AddComponent<WheelCollider>();

        var exhaust = Obj("Exhaust", car);
        var smoke = Obj("SmokePoints", exhaust);
        for (int i = 0; i < 7; i++) At("SmokePoint" + i, smoke, i % 2 * 2 - 1, 1 + 0.2f * i, -2);
        foreach (string name in new[] { "ProStockMuffler", "StreetMuffler", "DieselMuffler" }) Obj(name, exhaust);

        var hull = Obj("PlayerCollider", car);
        hull.tag = "Player";
        hull.AddComponent<BoxCollider>().size = new Vector3(2, 2, 5);
        var view = Obj("PlayerCamera", car).AddComponent<Camera>();
        view.enabled = false;

        var setup = car.AddComponent<Player_NetworkSetup>();
        Set(setup, "LevelManager", level);
        Set(setup, "PlayerCamera", view);
        Set(setup, "Canvas", canvas);
        car.AddComponent<Camera_Networking>();
        car.AddComponent<Rigidbody>().mass = 2600;
        var driver = car.AddComponent<CarController>();
        driver.enabled = false;
        driver.engine.powerArray = new float[] { 2250, 2150, 2050, 1950, 1850, 1750 };
        driver.inputs.sliderSpeed = throttle;
        return car;
    }

    public static void Build()
    {
        var roots = new List<GameObject>();
        GameObject Root(string name) { var go = Obj(name, null, false); roots.Add(go); return go; }

        var game = Root("GamePlayController_NetWorking").AddComponent<GamePlayController_NetWorking>();
        Set(game, "SmokePlacements", new Transform[7]);
        Set(game, "Mufflers", new GameObject[3]);
        Set(game, "Wheels", new GameObject[4]);
        Set(game, "TruckPlacements", new GameObject[6]);
        Set(game, "WheelCollidersPlacement", new GameObject[4]);

        // The finish line: a trigger deeper than a frame's travel, 349.6 ahead of the start.
        var finish = At("FinishLine", Root("Track"), 0, 0, 349.6f);
        var line = finish.AddComponent<FinishLine_Networking>();
        line.Line = Obj("Line", finish);
        line.Line.AddComponent<Renderer>();
        var box = finish.AddComponent<BoxCollider>();
        box.size = new Vector3(20, 10, 4);
        box.isTrigger = true;

        foreach (var root in roots) root.SetActive(true);
    }
}
