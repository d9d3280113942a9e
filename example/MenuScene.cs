/*
 * Builds the menu scene in code as a tree of GameObjects and wires its components together. Root
 * creates each top-level object inactive, adds its component and records it in the shared roots
 * list. Children such as texts, buttons, sliders and panels are then created under those roots and
 * assigned to the components' fields or hooked to their methods as click listeners. Only when all
 * wiring is done does Build activate every root, in the order the roots were registered. It then
 * builds the SDK objects and the Multiplayer entry that NetworkScene adds to the race menu.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// Scene 1: the menu. Each root object is built inactive with its fields set, then all are
/// activated in order, so the singletons wake first as they would in the scene file.
/// </summary>
public static class MenuScene
{
    /// <summary>
    /// Activation order at the end of Build follows insertion order here, so DataController is
    /// enabled before anything that is registered after it.
    /// </summary>
    static readonly List<GameObject> roots = new List<GameObject>();

    /// <summary>
    /// The object is created inactive, so the added component's Awake waits until the final
    /// SetActive pass, when its fields are already assigned.
    /// </summary>
    static T Root<T>(string name) where T : Component
    {
        var go = Obj(name, null, false);
        roots.Add(go);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// The value is set before the listener is added, so the initial value does not call change.
    /// The listener drops the new value v, so each handler has to read its slider itself.
    /// </summary>
    static Slider Sld(string name, GameObject parent, float min, float max, float value, UnityAction change)
    {
        var s = Add<Slider>(name, parent);
        s.minValue = min; s.maxValue = max; s.value = value;
        s.onValueChanged.AddListener(v => change());
        return s;
    }

    /// <summary>
    /// The IAPManager is looked up each time the property is read, which happens when a button is
    /// tapped, not when the scene is built.
    /// </summary>
    static IAPManager Iap { get { return Object.FindObjectOfType<IAPManager>(); } }

    public static void Build()
    {
        // Without this clear, a second Build would also reactivate the roots from the previous
        // build.
        roots.Clear();
        Root<DataController>("DataController");
        var shop = Root<ShopInventory>("ShopInventory");
        var sound = Root<SoundManager>("SoundManager");
        sound.BackgroundMusic = Add<AudioSource>("BackgroundMusic", sound.gameObject);
        sound.BackgroundMusic.loop = true;
        sound.SoundFx = Add<AudioSource>("SoundFx", sound.gameObject);
        // Reflection gives every public AudioClip field of SoundManager a clip named after that
        // field, so no clip field is left null.
        foreach (var f in typeof(SoundManager).GetFields())
            if (f.FieldType == typeof(AudioClip)) f.SetValue(sound, new AudioClip { name = f.Name });
        Root<Adsmnger>("Adsmnger");
        var trucks = Root<TruckShop>("TruckShop");
        var races = Root<RaceInventory>("RaceInventory");
        var careers = Root<CareerManager>("CareerManager");
        var game = Root<GameManager>("GameManager");
        var service = Root<ServiceController>("ServiceController");
        var miles = Root<MileStonesManager>("MileStonesManager");
        var loading = Root<LoadingBar>("LoadingBar");
        var cam = Root<MenuCameraPositions>("Main Camera");
        // The MainCamera tag is what lets Camera.main find this camera.
        cam.gameObject.tag = "MainCamera";
        cam.gameObject.AddComponent<Camera>();
        // Index 0 is the menu view and stays at the origin. Index 1 is the garage view, placed at
        // (2, 1, -4).
        cam.CameraPositions = new[] { Obj("CameraMenu").transform, Obj("CameraGarage").transform };
        cam.CameraPositions[1].position = new Vector3(2, 1, -4);

        // Truck bodies: shown on the menu and copied into the race.
        var bodies = Obj("Trucks");
        // There are 20 bodies, so DataController.TruckNames needs at least 20 entries.
        trucks.TruckDummy = new GameObject[20];
        for (int i = 0; i < 20; i++)
        {
            trucks.TruckDummy[i] = Obj(DataController.TruckNames[i], bodies, false);
            // The tag cycles through Placement1 to Placement6. For example, i = 7 gives 7 % 6 + 1
            // = 2, so the tag is Placement2, matching one of the six placement children built
            // under the race trucks.
            trucks.TruckDummy[i].tag = "Placement" + (i % 6 + 1);
        }
        trucks.Wheels = new GameObject[DataController.WheelNames.Length];
        for (int i = 0; i < trucks.Wheels.Length; i++) trucks.Wheels[i] = Obj(DataController.WheelNames[i], bodies, false);

        // The message box.
        var message = Root<Message>("MessageCanvas");
        var box = Obj("MessageBox", message.gameObject, false);
        box.AddComponent<Animator>();
        message.MessageBox = box;
        message.Msg = Txt("Msg", box);
        message.OkButton = Btn("OkButton", box, message.CloseMessageBox).gameObject;
        // Yes runs the pending request as well as closing the box, while Ok and No only close it.
        message.YesButton = Btn("YesButton", box, message.ConfirmRequest, message.CloseMessageBox).gameObject;
        message.NoButton = Btn("NoButton", box, message.CloseMessageBox).gameObject;
        message.RaceYes = Btn("RaceYes", box, game.Play).gameObject;
        message.IAPButton = Btn("IAPButton", box, () => Iap.BuyConsumable(), message.CloseMessageBox).gameObject;
        message.TurboIAPButton = Btn("TurboIAPButton", box, () => Iap.BuyNonConsumable(), message.CloseMessageBox).gameObject;
        message.IAPTrucksButton = Btn("IAPTrucksButton", box, () => Iap.BuyThreeTruck(), message.CloseMessageBox).gameObject;
        // An empty array, not null, so code that loops over the fade images has nothing to do.
        message.fadeimg = new Image[0];

        // One canvas object is shared by GameManager, LoadingBar and UIController as their main
        // menu object.
        var ui = Root<UIController>("MainMenuCanvas");
        var canvas = ui.gameObject;
        game.MainMenuCanvas = canvas;
        loading.MainObject = canvas;
        ui.MainMenuCanvas = canvas;
        ui.MenuName = Txt("MenuName", canvas, "MAIN MENU");
        shop.PointsText = Txt("PointsText", canvas);
        trucks.LevelText = Txt("LevelText", canvas);
        game.InterstitialAd = Obj("InterstitialAd", canvas, false);
        game.Torquetext = Txt("Torquetext", canvas);

        // The daily bonus component must exist before DBButton, because that button on the message
        // box calls its RewardButtonClick.
        var daily = Add<DailyBonus>("DailyBonus", canvas);
        message.DBButton = Btn("DBButton", box, daily.RewardButtonClick).gameObject;

        loading.loadingScreen = Obj("LoadingScreen", canvas, false);
        loading.loadingBar = Add<Slider>("loadingBar", loading.loadingScreen);
        loading.loadingText = Txt("loadingText", loading.loadingScreen);

        // The info panel on the right, holding one panel per screen.
        var info = Obj("InfoPanel", canvas, false);
        info.AddComponent<Animator>();
        ui.InfoPanel = info;
        // Each screen panel is an inactive child of InfoPanel, so it only appears once its parent
        // and the panel itself are enabled.
        GameObject Panel(string name) { return Obj(name, info, false); }
        ui.ShopItem = Panel("ShopItem");
        ui.ServicesPanel = Panel("ServicesPanel");
        ui.GaragePanel = Panel("GaragePanel");
        ui.PointsPanel = Panel("PointsPanel");
        ui.TruckInfoPanel = Panel("TruckInfoPanel");
        ui.WheelInfoPanel = Panel("WheelInfoPanel");
        ui.RaceInfoPanel = Panel("RaceInfoPanel");
        ui.DailyBonusInfoPanel = Panel("DailyBonusInfoPanel");
        ui.MileStonePanel = Panel("MileStonePanel");
        ui.CareerInfoPanel = Panel("CareerInfoPanel");
        // CareerPanel sits directly on the canvas, outside InfoPanel, unlike the panels above.
        ui.CareerPanel = Obj("CareerPanel", canvas, false);

        trucks.TruckName = Txt("TruckName", ui.TruckInfoPanel);
        trucks.TruckClass = Txt("TruckClass", ui.TruckInfoPanel);
        trucks.TruckParts = Txt("TruckParts", ui.TruckInfoPanel);
        trucks.TruckPrice = Txt("TruckPrice", ui.TruckInfoPanel);
        Btn("BuyTruck", ui.TruckInfoPanel, trucks.BuyTruck);
        trucks.WheelName = Txt("WheelName", ui.WheelInfoPanel);
        trucks.WheelPrice = Txt("WheelPrice", ui.WheelInfoPanel);
        // The copy n is needed because a for-loop variable is shared by all iterations. Capturing
        // i would make all five buttons pass 5.
        for (int i = 0; i < 5; i++) { int n = i; Btn("Points" + n, ui.PointsPanel, () => ui.OpenPointsInfo(n)); }

        races.RaceName = Txt("RaceName", ui.RaceInfoPanel);
        races.RaceInfo = Txt("RaceInfo", ui.RaceInfoPanel);
        races.RaceClass = Txt("RaceClass", ui.RaceInfoPanel);
        races.RaceFee = Txt("RaceFee", ui.RaceInfoPanel);
        game.VictoryImage = Obj("VictoryImage", ui.RaceInfoPanel, false);

        careers.CareerName = Txt("CareerName", ui.CareerPanel);
        Btn("CareerRace", ui.CareerPanel, ui.OpenCreerRacePanel);
        careers.CareerFee = Txt("CareerFee", ui.CareerInfoPanel);
        careers.CareerAward = Txt("CareerAward", ui.CareerInfoPanel);
        Btn("PlayCareer", ui.CareerInfoPanel, game.PlayCareer);

        // These three DailyBonus fields are assigned by name through SceneKit.Set rather than by
        // direct assignment.
        SceneKit.Set(daily, "_TimeRemainText", Txt("TimeRemain", ui.DailyBonusInfoPanel));
        SceneKit.Set(daily, "DayTitle", Txt("DayTitle", ui.DailyBonusInfoPanel));
        SceneKit.Set(daily, "RewardText", Txt("RewardText", ui.DailyBonusInfoPanel));

        miles.TitleText = Txt("TitleText", ui.MileStonePanel);
        miles.TotalMileStone = Txt("TotalMileStone", ui.MileStonePanel);
        Btn("Miles", ui.MileStonePanel, miles.MilesClick);
        Btn("RacesCompleted", ui.MileStonePanel, miles.RaceClick);

        // Services: a dial and two offers (points or a video) per service.
        service.Price = Txt("Price", ui.ServicesPanel);
        // There are two slots per service: slot 2s holds the refill button and slot 2s + 1 the
        // video button. For EngineOil (s = 1), slot 2 is RefillEngineOil and slot 3 is
        // WatchEngineOilVideo.
        service.ServiceButton = new GameObject[6];
        string[] names = { "Fuel", "EngineOil", "GearOil" };
        var items = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            int s = i;
            items[s] = Obj(names[s] + "Item", ui.ServicesPanel, false);
            var dial = Add<DialScript>(names[s] + "Dial", items[s]);
            // The loop index doubles as the service kind, so Fuel, EngineOil and GearOil map to
            // ServicesType values 0, 1 and 2.
            dial.Service = (ServicesType)s;
            dial.Dialtxt = Txt(names[s] + "Dialtxt", items[s]);
            // The points offer passes an even code and the video offer passes the odd code after
            // it. EngineOil passes 2 and 3.
            Btn(names[s] + "Points", items[s], () => service.GetServiceType(2 * s));
            Btn(names[s] + "Video", items[s], () => service.GetServiceType(2 * s + 1));
            service.ServiceButton[2 * s] = Obj("Refill" + names[s], ui.ServicesPanel, false);
            // dial is declared inside the loop, so each refill button updates its own service's
            // dial after the upgrade.
            service.ServiceButton[2 * s].AddComponent<Button>().onClick.AddListener(() => { service.UpgradeServices(false); dial.UpdateDial(); });
            service.ServiceButton[2 * s + 1] = Obj("Watch" + names[s] + "Video", ui.ServicesPanel, false);
            service.ServiceButton[2 * s + 1].AddComponent<Button>().onClick.AddListener(service.ServiceReward);
        }
        ui.AllServicesItems = items;

        // The three sliding menus.
        ui.MainMenu = Obj("MainMenu", canvas).GetComponent<RectTransform>();
        ui.SecondMenu = Add<ScrollRect>("SecondScrollRect", canvas).GetComponent<RectTransform>();
        ui.ThirdMenu = Add<ScrollRect>("ThirdScrollRect", canvas).GetComponent<RectTransform>();
        ui.bottomRect = Add<ScrollRect>("BottomRect", canvas).gameObject;
        // The second and third menus start 125 and 250 units to the right, the offsets the menu
        // transitions slide between.
        ui.SecondMenu.anchoredPosition = new Vector2(125, 0);
        ui.ThirdMenu.anchoredPosition = new Vector2(250, 0);
        var main = ui.MainMenu.gameObject;
        var second = ui.SecondMenu.gameObject;
        var third = ui.ThirdMenu.gameObject;

        var raceMenu = Obj("RaceMenu", second, false);
        var shopMenu = Obj("ShopMenu", second, false);
        var garage = Add<GarageController>("GarageController", second, false);
        var serviceMenu = Obj("ServiceMenu", second, false);
        // The container order is races, shop, garage, services, and each container also gets its
        // own back button below.
        ui.AllContainers = new[] { raceMenu, shopMenu, garage.gameObject, serviceMenu };
        var truckList = Obj("TruckList", third, false);
        var wheelList = Obj("WheelList", third, false);
        ui.AllThirdContainers = new[] { truckList, wheelList };
        ui.TruckPanel = Obj("TruckPanel", third, false);
        ui.AllTruckPanels = new[] { ui.TruckPanel };
        ui.AllBottomBars = new GameObject[0];
        ui.AllUpgradeButtons = new GameObject[0];
        var backdrop = Add<Image>("GarageBackdrop", garage.gameObject);
        ui.GarageColorPanels = new[] { backdrop.gameObject };

        // Back buttons: Escape on the main menu asks to quit, elsewhere taps the open menu's back button.
        var backs = new List<GameObject> { Obj("MainMenuBack", main) };
        foreach (var container in ui.AllContainers)
            backs.Add(Btn("Back", container, () => ui.BackTransform(ui.SecondMenu), () => ui.ChangeMenuText("MAIN MENU")).gameObject);
        backs.Add(Btn("ThirdBack", ui.TruckPanel, () => ui.SecondBackTransform(ui.ThirdMenu)).gameObject);
        foreach (var b in backs) b.AddComponent<AndroidBackButton>();
        // Only the first entry is marked as the main-menu back, which is the one that asks to quit
        // on Escape.
        backs[0].GetComponent<AndroidBackButton>().isMainMenu = true;
        ui.AndroidBackButtons = backs.ToArray();

        // Main menu.
        message.ShopButton = Btn("Shop", main, () => ui.ShopButton(shopMenu));
        Btn("Races", main, () => ui.FirstShopMenuTransform(raceMenu), () => ui.ChangeMenuText("RACES"));
        Btn("Garage", main, () => ui.FirstShopMenuTransform(garage.gameObject), () => ui.ChangeMenuText("GARAGE"));
        Btn("Services", main, () => ui.FirstShopMenuTransform(serviceMenu), () => ui.ChangeMenuText("SERVICES"));
        Btn("Sound", main, ui.SoundMessage);
        Btn("Music", main, ui.MusicMessage);
        Btn("Controller", main, ui.ControllerMessage);
        Btn("DailyBonusButton", main, ui.OpenDailyBonusPanel);
        Btn("MileStones", main, ui.OpenMileStones);

        // Races: quick, event, daily and career.
        Btn("QuickRace", raceMenu, game.StartQuickRace);
        // The race numbers n run from 1 to 10, and each is copied per iteration like the points
        // buttons.
        for (int i = 1; i <= 10; i++) { int n = i; Btn("Race" + n, raceMenu, () => ui.RaceInfoPanelOpen(n)); }
        Btn("DailyRace", raceMenu, game.DayPlay);
        // The array has four slots, but only indices 1 to 3 are filled, each matching its button's
        // LevelID, so index 0 stays null.
        careers.CareerButtons = new Button[4];
        for (int i = 1; i <= 3; i++)
        {
            int n = i;
            var career = Btn("Career" + n, raceMenu, () => ui.CareerInfoPanelOpen(n));
            Obj("Unlocked", career.gameObject, false);
            // Each career button carries its level number on a CarrerLocker and has an inactive
            // Unlocked child.
            career.gameObject.AddComponent<CarrerLocker>().LevelID = n;
            careers.CareerButtons[n] = career;
        }

        // Shop: trucks, wheels, points packs, the turbo and the 3-truck deal.
        message.TruckButton = Btn("Trucks", shopMenu, () => ui.ThirdShopMenuTransform(truckList));
        Btn("WheelsButton", shopMenu, () => ui.ThirdShopMenuTransform(wheelList));
        Btn("PointsButton", shopMenu, () => ui.EnableGameOBject(ui.PointsPanel), ui.RefreshInfoPanel);
        Btn("Turbo", shopMenu, ui.buyTurbo);
        var deal = Btn("ThreeTruckDeal", shopMenu, ui.buyThreeTrucks).gameObject;
        // The deal starts hidden. Every Shop tap hands it to EnableTrauckIAPButton.
        deal.SetActive(false);
        message.ShopButton.onClick.AddListener(() => ui.EnableTrauckIAPButton(deal));
        for (int i = 1; i <= 20; i++) { int n = i; Btn("Truck" + n, truckList, () => ui.ShowTruckInfo(n)); }
        // The wheel buttons are numbered from 1 up to the number of wheel objects created above.
        for (int i = 1; i <= trucks.Wheels.Length; i++) { int n = i; Btn("Wheel" + n, wheelList, () => ui.ShowWheelsInfo(n)); }

        // Services menu.
        for (int i = 0; i < 3; i++) { var item = items[i]; Btn(names[i], serviceMenu, () => ui.OpenServiceItem(item)); }

        // Garage: tuning sliders on the garage panel, opened by the garage menu's buttons.
        trucks.PartName = garage.PartName = Txt("PartName", ui.GaragePanel);
        // Both components hold the same array instance, so a body set in one is seen by the other.
        garage.Truck = trucks.TruckDummy;
        // Each garage part is an inactive child of GaragePanel, named as its title is shown.
        GameObject Part(string name) { return Obj(name, ui.GaragePanel, false); }
        var suspension = Part("SUSPENSION");
        var rpm = Part("ENGINE RPM");
        var gear = Part("FINAL DRIVE");
        var shift = Part("SHIFT");
        var shiftUp = Part("SHIFT UP RPM");
        ui.AllGarageItems = new[] { suspension, rpm, gear, shift, shiftUp };
        // Damping runs from 0 to 10 in whole steps and starts at 5.
        garage.DamperSlider = Sld("DamperSlider", suspension, 0, 10, 5, garage.DampValueChange);
        garage.DamperSlider.wholeNumbers = true;
        garage.value = Txt("DamperValue", suspension);
        // The minimum RPM range (500 to 999) and the maximum RPM range (2500 to 4500) do not
        // overlap, so the slider minimum is always below the slider maximum.
        garage.MinRpmSlider = Sld("MinRpmSlider", rpm, 500, 999, 700, garage.MinimumRPMChange);
        garage.MinValue = Txt("MinValue", rpm);
        garage.MaxRpmSlider = Sld("MaxRpmSlider", rpm, 2500, 4500, 3500, garage.MaximumRPMChange);
        garage.MaxValue = Txt("MaxValue", rpm);
        // The final drive ratio runs from 2.5 to 5 and starts at 3.5.
        garage.FinalGearSlidre = Sld("FinalGearSlidre", gear, 2.5f, 5, 3.5f, garage.FinalGearChange);
        garage.FinalGearValue = Txt("FinalGearValue", gear);
        garage.ShiftDurationSlider = Sld("ShiftDurationSlider", shift, 0.1f, 1.5f, 0.5f, garage.ShiftDurChange);
        garage.ShiftDurValue = Txt("ShiftDurValue", shift);
        garage.ShiftUpSlider = Sld("ShiftUpSlider", shiftUp, 2000, 4500, 3000, garage.ShiftUpChange);
        garage.ShiftUpValue = Txt("ShiftUpValue", shiftUp);
        // Each menu button shares its part's name. Suspension opens through OpenSuspensionItems,
        // and the four gear-related parts open through OpenGearItems.
        Btn(suspension.name, garage.gameObject, () => ui.OpenSuspensionItems(suspension));
        foreach (var part in new[] { rpm, gear, shift, shiftUp })
            Btn(part.name, garage.gameObject, () => ui.OpenGearItems(part));

        // Activation runs in registration order, so each component's Awake sees the fields set
        // above.
        foreach (var root in roots) root.SetActive(true);
        SdkObjects.Build();
        // This runs after activation, because BuildMenuPart reads GameManager.Instance when it
        // wires the Multiplayer button.
        NetworkScene.BuildMenuPart(raceMenu);
    }
}
