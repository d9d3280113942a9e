using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// Scene 2: the drag race, loaded over the menu. Roots are built inactive with their fields set,
/// then activated, so each Awake sees a finished scene. Both trucks face +z, the player's at x -2,
/// the AI's at x 2; the finish line is 349.6 ahead (MinimapManager counts feet from 350).
/// </summary>
public static class RaceScene
{
    public static void Build()
    {
        var roots = new List<GameObject>();
        GameObject Root(string name) { var go = Obj(name, null, false); roots.Add(go); return go; }
        GameObject At(string name, GameObject parent, float x, float y, float z)
        {
            var go = Obj(name, parent);
            go.transform.localPosition = new Vector3(x, y, z);
            return go;
        }
        GameObject[] Many(int count, System.Func<int, GameObject> make)
        {
            var list = new GameObject[count];
            for (int i = 0; i < count; i++) list[i] = make(i);
            return list;
        }
        // One placement per body tag, its four wheel points under child 0.
        GameObject[] Placements(GameObject truck)
        {
            return Many(6, i =>
            {
                var placement = At("Placement" + (i + 1), truck, 0, 0.1f * i, 0);
                var points = Obj("WheelPoints", placement);
                for (int w = 0; w < 4; w++) At("WheelPoint" + w, points, w % 2 * 2 - 1, 0.5f, (w < 2 ? 1 : -1) * (1.5f + 0.1f * i));
                return placement;
            });
        }
        BoxCollider Box(GameObject go, float x, float y, float z, bool trigger = false)
        {
            var box = go.AddComponent<BoxCollider>();
            box.size = new Vector3(x, y, z);
            box.isTrigger = trigger;
            return box;
        }

        var game = Root("GamePlayController").AddComponent<GamePlayController>();
        var hud = Root("RaceCanvas");
        hud.AddComponent<CanvasGroup>();
        hud.AddComponent<FadeOutScript>();
        var throttle = Add<Slider>("ThrottleSlider", hud);

        // The player's truck: body container, wheel colliders with their wheels, placements,
        // mufflers and smoke points, lights, engine sounds and camera points.
        var car = Root("VehicleRoot");
        car.tag = "Player";
        car.transform.position = new Vector3(-2, 0, 0);
        car.AddComponent<Rigidbody>();
        Box(car, 2, 2, 5);
        var driver = car.AddComponent<CarController>();
        game.VehicleRoot = car;
        game.TruckBodyContainer = Obj("TruckBodyContainer", car);
        game.WheelCollidersPlacement = Many(4, i => Add<WheelCollider>("WheelCollider" + i, car).gameObject);
        game.Wheels = Many(4, i =>
        {
            var wheel = Obj("Wheel", game.WheelCollidersPlacement[i]);
            wheel.AddComponent<Renderer>();
            var blur = wheel.AddComponent<BlurredTires>();
            blur.GetSpeedFormThis = game.WheelCollidersPlacement[i].GetComponent<WheelCollider>();
            blur.IDMat = new List<int>();
            foreach (string name in DataController.WheelNames) Obj(name, wheel);
            return wheel;
        });
        game.TruckPlacements = Placements(car);
        game.SmokePlacements = System.Array.ConvertAll(Many(7, i => At("SmokePoint" + i, car, i % 2 * 2 - 1, 1 + 0.2f * i, -2)), p => p.transform);
        game.Mufflers = Many(3, i =>
        {
            var muffler = Obj(new[] { "ProStockMuffler", "StreetMuffler", "DieselMuffler" }[i], car);
            Add<ParticleSystem>("Smoke", muffler).loop = true;
            muffler.transform.GetChild(0).gameObject.AddComponent<SmokeManager>().slider = throttle;
            return muffler;
        });
        driver.inputs.sliderSpeed = throttle;
        driver.engine.sound = Add<AudioSource>("EngineSound", car);
        driver.engine.hasTurbine = true;
        driver.engine.turbine.sound = Add<AudioSource>("TurbineSound", car);
        driver.lighting.rearLeft = Add<Light>("RearLeftLight", car);
        driver.lighting.rearRight = Add<Light>("RearRightLight", car);
        // The drag weight: ClampWeight's trigger rides on the truck and meets the track's markers.
        var clamp = Obj("WeightClamp", car);
        Box(clamp, 2, 2, 5, true);
        clamp.AddComponent<ClampWeight>();

        var view = Root("RaceCamera");
        view.AddComponent<Camera>();
        var cameras = view.AddComponent<GamePlayCameraPositions>();
        cameras.CameraPositions = System.Array.ConvertAll(new[] { "ChaseView", "SideView", "FrontView", "BackView" },
            n => At(n, car, n == "SideView" ? 8 : 0, 3, n == "FrontView" ? 10 : -10).transform);
        cameras.Cameraposition2 = At("SideView2", car, 10, 4, 0).transform;
        cameras.TargetLookAt = car.transform;

        // The AI truck, run by AITruckDriver; its name plate shows in daily races.
        var ai = Root("AIVehicle");
        ai.tag = "AICar";
        ai.transform.position = new Vector3(2, 0, 0);
        Box(ai, 2, 2, 5);
        ai.AddComponent<AITruckDriver>();
        game.AIBodyContainer = Obj("AIBodyContainer", ai);
        game.AIWheelColliders = Many(4, i => Add<WheelCollider>("AIWheelCollider" + i, ai).gameObject);
        game.AIPlacements = Placements(ai);
        var plate = Add<TextMesh>("RandomnameTxt", ai);
        Set(game, "RandomnameTxt", plate);

        // The track: finish line (a trigger deeper than a frame's travel), weight markers and a
        // start-line smoke burst that replays its parts and goes once they die out.
        var track = Root("Track");
        var line = At("FinishLine", track, 0, 0, 349.6f);
        line.AddComponent<Renderer>();
        Box(line, 20, 10, 4, true);
        line.AddComponent<FinishLine>();
        game.FinishLine = line;
        Box(At("WeightMarker", track, -2, 0, 10), 1, 1, 1).tag = "Weight";
        Box(At("VisualMarker", track, -2, 0, 20), 1, 1, 1).tag = "VisualCollider";
        var burst = Add<ParticleSystem>("StartBurst", track);
        burst.duration = 2;
        Add<ParticleSystem>("Sparks", burst.gameObject);
        burst.gameObject.AddComponent<CFX_ShurikenThreadFix>();
        burst.gameObject.AddComponent<CFX_AutoDestructShuriken>();

        // The HUD: countdown, clock, AI figures, minimap, daily race panels and buttons.
        game.gamesstartsintxt = Txt("gamesstartsintxt", hud);
        game.Goal = Txt("Goal", hud);
        game.RaceTimertxt = Txt("RaceTimertxt", hud);
        game.OpponentText = Txt("OpponentText", hud);
        game.Speed = Txt("Speed", hud);
        game.TorqueText = Txt("TorqueText", hud);
        var map = hud.AddComponent<MinimapManager>();
        map._PlayerCar = car;
        map._AiCar = ai;
        map.FinishLine = line;
        map._playerSlider = Add<Slider>("PlayerMinimap", hud);
        map._aiSlider = Add<Slider>("AIMinimap", hud);
        map._playerSlider.maxValue = map._aiSlider.maxValue = 1600;
        map.playerFeet = Txt("playerFeet", hud);
        var ranks = Obj("DailyRanks", hud);
        game.DailyScoretxt = new[] { Txt("Rank1", ranks), Txt("Rank2", ranks), Txt("Rank3", ranks) };
        game.DailyPlayUI = new[] { ranks, plate.gameObject, Obj("DailyBadge", hud), Obj("DailyIntro", hud) };
        Btn("CameraButton", hud, cameras.ChangePositions);
        var techometer = Obj("Techometer", hud);

        // The result panel: ResultScore fills it when GameOver shows it; its rows slide in.
        var panel = Obj("ResultPanel", hud, false);
        game.ResultPanel = panel;
        var result = panel.AddComponent<ResultScore>();
        result.Title = Txt("Title", panel);
        result.PRTxt = Txt("PRTxt", panel);
        result.PRSuccessTxt = Txt("PRSuccessTxt", panel);
        var you = Txt("PlayerLabel", panel, "YOU");
        result.PlayerTimerTxt = Txt("PlayerTimerTxt", panel);
        var them = Txt("OpponentLabel", panel, "OPPONENT");
        result.OPPONENTimerTxt = Txt("OPPONENTimerTxt", panel);
        result.Points = Txt("Points", panel);
        result.LeaderboardBtn = Btn("LeaderboardBtn", panel, result.ShowDailyLeaderBoard);
        result.Techometer = techometer;
        var rows = panel.AddComponent<FinalScreenAnimation>();
        rows._objectToMove = System.Array.ConvertAll(new Text[] { result.Title, result.PRTxt, result.PRSuccessTxt, you,
            result.PlayerTimerTxt, them, result.OPPONENTimerTxt, result.Points }, t => (RectTransform)t.transform);
        rows.Share = Obj("Share", panel);
        Btn("Continue", panel, game.Unload);

        foreach (var root in roots) root.SetActive(true);
    }
}
