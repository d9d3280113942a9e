/*
 * Sets up and runs a single race round. Start loads race or career details for the current game
 * type, spawns the selected player truck with its wheels, muffler and placement, and spawns a
 * random AI truck. It then starts a one-second countdown that enables driving and the race clock.
 * Update advances the clock, which SetTimer snapshots for each finisher. GameOver shows the result
 * panel, and Unload pays the reward when succes is set and unloads the race scene. Other
 * components read and write its public flags such as stopcar, CanDrive and FinishLineCol.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GamePlayController : MonoSingleton<GamePlayController>
{
    public Text gamesstartsintxt;

    [HideInInspector]
    public RaceDescription rsc;
    [HideInInspector]
    public CareerDesciption crd;

    GameData Truck_data;

    public GameObject TruckBodyContainer, AIBodyContainer;
    public Transform[] SmokePlacements;
    public GameObject[] Mufflers;
    public GameObject[] Wheels;

    public GameObject[] TruckPlacements, AIPlacements;
    public GameObject[] AIWheelColliders;
    public GameObject[] WheelCollidersPlacement;
    public GameObject VehicleRoot;

    GameObject TruckPlayerBody;
    public bool CanDrive;
    bool checkfinishLine;
    float Hieght;
    /// <summary>
    /// Shared race flags: for example, FinishLine sets stopcar and FinishLineCol, and ClampWeight
    /// clears DragWeight.
    /// </summary>
    public bool stopcar, BrakeApply, DragWeight, FinishLineCol, IsAICarWin, ReachMaxSpeed, DisableSlider, HaveTruckInjectors;
    public float OpponentTimer, PlayerTimer;
    public Text Goal, RaceTimertxt, OpponentText;
    [Space(5)]
    public int feet;
    public GameObject ResultPanel, FinishRaceTransform;

    public int AIVehicleSpeed;
    GameObject AiCar;

    public Text Speed, TorqueText;

    /// <summary>
    /// Countdown value. GameStartIn decrements it once per second, and driving starts when it
    /// reaches 0.
    /// </summary>
    int time = 3;

    CareerList _CareerData;
    bool SetPlayerTime;
    public bool IsTimerCounter;

    public TruckCategory TruckCat;

    public GameObject FinishLine;

    public GameObject[] DailyPlayUI;

    [SerializeField]
    TextMesh RandomnameTxt;

    public Text[] DailyScoretxt;

    /// <summary>
    /// Seconds since the countdown ended; advanced in Update while IsTimerCounter is true.
    /// </summary>
    public float RaceTimeCounter;

    /// <summary>
    /// Unload pays rewards only when this is true.
    /// </summary>
    public bool succes;

    void Awake()
    {
        MonoSingleton<GamePlayController>.Instance = this;
    }

    void Start()
    {
        MonoSingleton<SoundManager>.Instance.BackgroundMusic.Stop();

        CanDrive = false;

        // Only the matching details object is filled. Unload later reads rsc for Normal games and
        // crd for Career games.
        if (MonoSingleton<GameManager>.Instance.gameType == GameCategory.Normal)
        {
            rsc = MonoSingleton<DataController>.Instance.GetRaceDetails(MonoSingleton<GameManager>.Instance.LevelID);
        }
        else if (MonoSingleton<GameManager>.Instance.gameType == GameCategory.Career)
        {
            crd = MonoSingleton<DataController>.Instance.getCareerDetails(MonoSingleton<CareerManager>.Instance.CareerID);
        }

        // Spawning happens while CanDrive is still false, so both trucks are placed before driving
        // is enabled.
        InstantiateTruck();

        transform.position = new Vector3(0f, 0f, 0f);
        time = 3;
        SetPlayerTime = false;

        SetVehicleSpeed();
        MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance.RaceStart);

        if (MonoSingleton<GameManager>.Instance.gameType == GameCategory.Daily)
        {
            SetupDailyPlay(true);
        }
        else
        {
            SetupDailyPlay(false);
        }

        // The first tick comes after one second, then one every second. The label shows 2, 1, 0,
        // and driving starts on the third tick.
        InvokeRepeating("GameStartIn", 1f, 1f);
    }
    void Update()
    {

        if (IsTimerCounter)
        {
            RaceTimeCounter += Time.deltaTime;
            // The format "00.00" shows 7.5 seconds as 07.50.
            RaceTimertxt.text = RaceTimeCounter.ToString("00.00");
        }

    }

    public void SetTimer(bool _isPlayer)
    {
        if (_isPlayer)
        {
            // Snapshot of the running clock when the player crosses. The clock keeps running until
            // FinishLine turns it off on the second arrival.
            PlayerTimer = RaceTimeCounter;
        }
        else
        {
            OpponentTimer = RaceTimeCounter;
            OpponentText.text = RaceTimeCounter.ToString("00.00") + " sec";
        }
        Debug.Log(PlayerTimer + "vs" + OpponentTimer);
    }

    void InstantiateTruck()
    {
        Truck_data = MonoSingleton<DataController>.Instance.Truck_data;

        // All wheel variants and mufflers are hidden first, so only the selected ones end up
        // visible.
        foreach (GameObject _wheels in Wheels)
        {
            foreach (Transform child in _wheels.transform)
            {
                child.gameObject.SetActive(false);
            }
        }

        foreach (GameObject Muffs in Mufflers)
        {
            Muffs.SetActive(false);
        }

        foreach (TruckInventory _data in Truck_data._data)
        {
            if (_data._isselected)
            {
                // Truck IDs start at 1 while TruckDummy is zero-based, so ID 1 uses prefab 0.
                TruckPlayerBody = Instantiate(MonoSingleton<TruckShop>.Instance.TruckDummy[_data._TruckId - 1], TruckBodyContainer.transform.position,
                                                                        TruckBodyContainer.transform.rotation);
                TruckCat = _data._tc;
                // The prefab's tag (Placement1 to Placement6) decides the muffler position and the
                // body and wheel-collider placement.
                string tag = TruckPlayerBody.tag;
                TruckPlayerBody.SetActive(true);
                TruckPlayerBody.transform.parent = TruckBodyContainer.transform;

                //Settings mufflers for every truck
                CheckMuffler(_data._tc, tag);

               foreach(WheelInventory wheelInfo in _data.wheelInventoryinfo)
                {
                    if (wheelInfo._isselected)
                    {
                     foreach(GameObject _wheels in Wheels)
                        {
                            // Each wheel object holds one child per wheel ID in order, so WheelID
                            // 3 turns on child 2 on every wheel object.
                            _wheels.transform.GetChild(wheelInfo.WheelID - 1).gameObject.SetActive(true);
                        }
                    }
                }

                // Only the truck with ID 18 has injectors.
                HaveTruckInjectors = _data._TruckId == 18 ? true : false;

                // The rigidbody mass comes from GameManager, not from the truck entry.
                VehicleRoot.GetComponent<Rigidbody>().mass = MonoSingleton<GameManager>.Instance.truck_Mass;
                //Settings vehicle placement
                SetTruckPlacement(tag);

                // Passing the zero-based player index lets the AI pick a different model.
                InstantiateAIVehicle(_data._TruckId - 1);
            }
        }
    }

    /// <summary>
    /// This method sets muffler for associated muffler type.
    /// </summary>
    /// <param name="_tc">This parameter acts as choosing case. depending on the case, we set the muffler</param>
    /// <param name="tag">We choose the muffler at pickup depending on the truck placement</param>
    void CheckMuffler(TruckCategory _tc, string tag)
    {
        // Each category has its own muffler object, except ProStreet and SuperStreet, which share
        // Mufflers[1] and the same slots. A tag not listed for a category leaves the muffler at
        // its prefab position.
        switch (_tc)
        {
            //Prostock muffler attatchesments
            case TruckCategory.ProStock:
                Mufflers[0].SetActive(true);
                //based on tag position, Muffler position is defined
                if (tag == "Placement1" || tag == "Placement2" || tag == "Placement3")
                {
                    Mufflers[0].transform.position = SmokePlacements[0].position;
                }

                if (tag == "Placement5")
                {
                    Mufflers[0].transform.position = SmokePlacements[1].position;
                }
                break;

            //Prostreet muffler attatchesments
            case TruckCategory.ProStreet:
                Mufflers[1].SetActive(true);

                if (tag == "Placement4" || tag == "Placement2" || tag == "Placement1")
                {
                    Mufflers[1].transform.position = SmokePlacements[2].position;
                }

                if (tag == "Placement3")
                {
                    Mufflers[1].transform.position = SmokePlacements[3].position;
                }

                if (tag == "Placement5")
                {
                    Mufflers[1].transform.position = SmokePlacements[4].position;
                }


                break;

            //SuperStreet muffler attatchesments
            case TruckCategory.SuperStreet:
                Mufflers[1].SetActive(true);

                if (tag == "Placement4" || tag == "Placement2" || tag == "Placement1")
                {
                    Mufflers[1].transform.position = SmokePlacements[2].position;
                }

                if (tag == "Placement3")
                {
                    Mufflers[1].transform.position = SmokePlacements[3].position;
                }

                if (tag == "Placement5")
                {
                    Mufflers[1].transform.position = SmokePlacements[4].position;
                }

                break;
            //ProDiesel muffler attatchesments
            case TruckCategory.ProDiesel:
                // ProDiesel uses slot 5 for Placement5 and slot 6 for Placement1, 3 and 4.
                Mufflers[2].SetActive(true);

                if (tag == "Placement5")
                {
                    Mufflers[2].transform.position = SmokePlacements[5].position;
                }

                if (tag == "Placement4" || tag == "Placement3" || tag == "Placement1")
                {
                    Mufflers[2].transform.position = SmokePlacements[6].position;
                }

                break;
        }
    }

    public void SetupDailyPlay(bool _isActive)
    {
        // Daily UI is shown only for Daily games and hidden for the others.
        foreach (GameObject UI in DailyPlayUI)
        {
            UI.SetActive(_isActive);
        }
        if (_isActive)
        {
            // Integer Range excludes its upper bound, so any name in the list can be drawn without
            // running past the end.
            int nameid = UnityEngine.Random.Range(0, MonoSingleton<DataController>.Instance.RandomPlayerNames.Length);
            RandomnameTxt.text = MonoSingleton<DataController>.Instance.RandomPlayerNames[nameid];

            Invoke("Dailytext", 2f);

            // Rank texts are copied from PlayServices as they stand when the race starts.
            DailyScoretxt[0].text = MonoSingleton<PlayServices>.Instance.Rank1;
            DailyScoretxt[1].text = MonoSingleton<PlayServices>.Instance.Rank2;
            DailyScoretxt[2].text = MonoSingleton<PlayServices>.Instance.Rank3;


        }
    }

    void Dailytext()
    {

    }

    void InstantiateAIVehicle(int playerTruckIndex)
    {
        // Integer Range(0, 19) yields 0 to 18. A roll equal to the player's index moves to the
        // next one, so player index 4 with a roll of 4 spawns model 5.
        int rand = UnityEngine.Random.Range(0, 19);
        if (rand == playerTruckIndex)
        {
            rand += 1;
        }
        else if (rand >= 19)
        {
            rand = 0;
        }
        AiCar = Instantiate(MonoSingleton<TruckShop>.Instance.TruckDummy[rand], AIBodyContainer.transform.position,
                                                                     AIBodyContainer.transform.rotation);
        string tag = AiCar.tag;
        AiCar.SetActive(true);
        AiCar.transform.parent = AIBodyContainer.transform;

        // AI placement follows the same tag-to-slot scheme as the player truck.
        SetAITruckPlacements(tag);
    }

    void SetAITruckPlacements(string _tag)
    {
        // PlacementN maps to slot N − 1. An unknown tag leaves the AI truck where it was spawned.
        switch (_tag)
        {
            case "Placement1":
                OpenAiPlacements(0);
                break;

            case "Placement2":
                OpenAiPlacements(1);
                break;

            case "Placement3":
                OpenAiPlacements(2);
                break;

            case "Placement4":
                OpenAiPlacements(3);
                break;

            case "Placement5":
                OpenAiPlacements(4);
                break;

            case "Placement6":
                OpenAiPlacements(5);
                break;
        }
    }

    void SetTruckPlacement(string _tag)
    {
        Debug.Log("works");
        // PlacementN maps to slot N − 1. An unknown tag leaves the player truck at the body
        // container's position.
        switch (_tag)
        {
            case "Placement1":
                Openplacement(0);
                break;

            case "Placement2":
                Openplacement(1);
                break;

            case "Placement3":
                Openplacement(2);
                break;

            case "Placement4":
                Openplacement(3);
                break;

            case "Placement5":
                Openplacement(4);
                break;

            case "Placement6":
                Openplacement(5);
                break;
        }
    }

    void OpenAiPlacements(int _placementid)
    {
        // Each placement's first child holds four markers whose order matches the collider array,
        // so collider i moves to marker i.
        AiCar.transform.position = AIPlacements[_placementid].transform.position;
        AIWheelColliders[0].transform.position = AIPlacements[_placementid].transform.GetChild(0).transform.GetChild(0).transform.position;
        AIWheelColliders[1].transform.position = AIPlacements[_placementid].transform.GetChild(0).transform.GetChild(1).transform.position;
        AIWheelColliders[2].transform.position = AIPlacements[_placementid].transform.GetChild(0).transform.GetChild(2).transform.position;
        AIWheelColliders[3].transform.position = AIPlacements[_placementid].transform.GetChild(0).transform.GetChild(3).transform.position;
    }

    void Openplacement(int _placementid)
    {

        // The wheel colliders are moved to the placement's four markers along with the body, so
        // they line up with the spawned truck's wheels.
        TruckPlayerBody.transform.position = TruckPlacements[_placementid].transform.position;
        WheelCollidersPlacement[0].transform.position = TruckPlacements[_placementid].transform.GetChild(0).transform.GetChild(0).transform.position;
        WheelCollidersPlacement[1].transform.position = TruckPlacements[_placementid].transform.GetChild(0).transform.GetChild(1).transform.position;
        WheelCollidersPlacement[2].transform.position = TruckPlacements[_placementid].transform.GetChild(0).transform.GetChild(2).transform.position;
        WheelCollidersPlacement[3].transform.position = TruckPlacements[_placementid].transform.GetChild(0).transform.GetChild(3).transform.position;
    }


    void GameStartIn()
    {
        time -= 1;
        gamesstartsintxt.text = time.ToString();
        // Driving, the race clock, and hiding the countdown and DailyPlayUI[3] all happen on the
        // same tick. DailyPlayUI therefore needs at least four entries.
        if (time <= 0)
        {
            CanDrive = true;
            IsTimerCounter = true;
            gamesstartsintxt.gameObject.SetActive(false);
            DailyPlayUI[3].SetActive(false);
            // CancelInvoke with no arguments stops every pending Invoke on this component,
            // including the repeating countdown.
            CancelInvoke();
        }
    }

    void SetVehicleSpeed()
    {
        // The labels show the AI speed and torque taken from GameManager.
        AIVehicleSpeed = MonoSingleton<GameManager>.Instance.AISpeed;
        Speed.text = (MonoSingleton<GameManager>.Instance.AISpeed).ToString();
        TorqueText.text = MonoSingleton<GameManager>.Instance.TorqueValue.ToString();
    }

    public void PointerUpSlider()
    {
        // Releasing the slider stops the car.
        stopcar = true;
        Debug.Log("pointer up");
    }

    public void InvokeGameOver(float _timer)
    {
        // The car stops at once, and the result panel appears after _timer seconds.
        stopcar = true;
        CanDrive = false;
        Invoke("GameOver", _timer);
    }

    public void GameOver()
    {
        stopcar = true;
        CanDrive = false;
        // Setting the flags again here gives a direct call the same state as InvokeGameOver.
        ResultPanel.SetActive(true);
    }

    public void Unload()
    {
        if (succes)
        {
            // Daily games pay nothing here; only Normal and Career games have a payout.
            if (MonoSingleton<GameManager>.Instance.gameType == GameCategory.Normal)
            {
                MonoSingleton<ShopInventory>.Instance.AddAmount(rsc.Payout);
                MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance._CoinCollect);
                MonoSingleton<DataController>.Instance.UpgradeXP();
                MonoSingleton<TruckShop>.Instance.CheckPlayerXP();
            }
            else if (MonoSingleton<GameManager>.Instance.gameType == GameCategory.Career)
            {
                MonoSingleton<ShopInventory>.Instance.AddAmount(crd.Award);
                MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance._CoinCollect);
                MonoSingleton<CareerManager>.Instance.checkMap();
            }
        }


        // Build index 2 is the race scene that LoadingBar loads additively.
        SceneManager.UnloadSceneAsync(2);


        // Game state is reset and the menu music restarted right after the unload is started,
        // without waiting for it to finish.
        MonoSingleton<GameManager>.Instance.GameEnd();
        MonoSingleton<SoundManager>.Instance.Start();

    }
}
