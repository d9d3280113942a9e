/*
 * Runs one drag race for the local truck. Update polls each frame until an object tagged "Vehicle"
 * exists, then ManageGameObjects binds the serialized fields to fixed children of that object and
 * calls StartGame. StartGame loads race or career details, builds the selected truck with
 * InstantiateTruck, and starts a once-per-second countdown in GameStartIn that enables driving and
 * the race timer. Update then adds frame time to RaceTimeCounter; InvokeGameOver or GameOver stop
 * the car and show ResultPanel. Unload pays the reward only when succes is set, then ends the
 * game.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class GamePlayController_NetWorking : MonoSingleton_Networking<GamePlayController_NetWorking>
{
    /// <summary>
    /// Countdown label; ManageGameObjects replaces any Inspector value with child 1 → 1 of the
    /// vehicle.
    /// </summary>
    public GameObject gamesstartsintxt;

    /// <summary>
    /// Countdown seconds, reset to 3 in StartGame and decremented by GameStartIn.
    /// </summary>
    private int time = 3;

    /// <summary>
    /// Filled only in Normal mode; Unload reads its Payout.
    /// </summary>
    RaceDescription rsc;
    /// <summary>
    /// Filled only in Career mode; Unload reads its Award.
    /// </summary>
    CareerDesciption crd;

    GameData Truck_data;
    [SerializeField]
    private GameObject TruckBodyContainer;
    /// <summary>
    /// ManageGameObjects assigns into this and the arrays below by index without allocating, so
    /// they need at least 7 smoke points, 3 mufflers, 4 wheels, 6 truck placements and 4 collider
    /// placements.
    /// </summary>
    [SerializeField]
    private Transform[] SmokePlacements;
    [SerializeField]
    private GameObject[] Mufflers;
    [SerializeField]
    private GameObject[] Wheels;
    [SerializeField]
    private GameObject[] TruckPlacements;
    [SerializeField]
    private GameObject[] WheelCollidersPlacement;
    [SerializeField]
    private GameObject ResultPanel;
    [SerializeField]
    private GameObject FinishRaceTransform;
    [SerializeField]
    private GameObject LevelManager;

    GameObject TruckPlayerBody;

    public bool CanDrive;

    bool checkfinishLine;

    float Hieght;

    public bool stopcar;
    public bool BrakeApply;
    public bool DragWeight;
    public bool FinishLineCol;
    public float OpponentTimer;
    public float PlayerTimer;
    public GameObject RaceTimertxt;
    [Space(5)] public int feet;
    public bool ReachMaxSpeed;
    public bool DisableSlider;
    public bool HaveTruckInjectors;

    /// <summary>
    /// Stays true until ManageGameObjects runs, so the vehicle lookup and setup happen once.
    /// </summary>
    private bool FindPlayer = true;

    private CareerList _CareerData;

    private bool SetPlayerTime;
    public bool IsTimerCounter;
    public TruckCategory TruckCat;
    /// <summary>
    /// Seconds since the countdown ended; Update adds to it while IsTimerCounter is true.
    /// </summary>
    public float RaceTimeCounter;

    public bool succes;


    private void Awake()
    {
        // The base class setter is protected; until this runs, reading Instance logs an error and
        // throws.
        Instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    /// <summary>
    /// Relies on a fixed vehicle hierarchy: child 0 is the level manager; child 1 holds UI (0→0
    /// timer text, 1 countdown text, 2 result panel); child 2→0 holds wheels under 0, truck
    /// placements at 1–6 and collider points under 7; child 3 holds smoke points under 0 and
    /// mufflers at 1–3. Reordering any child breaks these bindings.
    /// </summary>
    private void ManageGameObjects()
    {
        // Cleared first, so Update never calls this again, even if a lookup below throws.
        FindPlayer = false;
        TruckBodyContainer = GameObject.FindWithTag("Vehicle");
        gamesstartsintxt = TruckBodyContainer.transform.GetChild(1).transform.GetChild(1).gameObject;
        SmokePlacements[0] = TruckBodyContainer.transform.GetChild(3).transform.GetChild(0).transform.GetChild(0);
        SmokePlacements[1] = TruckBodyContainer.transform.GetChild(3).transform.GetChild(0).transform.GetChild(1);
        SmokePlacements[2] = TruckBodyContainer.transform.GetChild(3).transform.GetChild(0).transform.GetChild(2);
        SmokePlacements[3] = TruckBodyContainer.transform.GetChild(3).transform.GetChild(0).transform.GetChild(3);
        SmokePlacements[4] = TruckBodyContainer.transform.GetChild(3).transform.GetChild(0).transform.GetChild(4);
        SmokePlacements[5] = TruckBodyContainer.transform.GetChild(3).transform.GetChild(0).transform.GetChild(5);
        SmokePlacements[6] = TruckBodyContainer.transform.GetChild(3).transform.GetChild(0).transform.GetChild(6);

        Mufflers[0] = TruckBodyContainer.transform.GetChild(3).GetChild(1).gameObject;
        Mufflers[1] = TruckBodyContainer.transform.GetChild(3).GetChild(2).gameObject;
        Mufflers[2] = TruckBodyContainer.transform.GetChild(3).GetChild(3).gameObject;

        Wheels[0] = TruckBodyContainer.transform.GetChild(2).GetChild(0).GetChild(0).GetChild(0).GetChild(0).gameObject;
        Wheels[1] = TruckBodyContainer.transform.GetChild(2).GetChild(0).GetChild(0).GetChild(1).GetChild(0).gameObject;
        Wheels[2] = TruckBodyContainer.transform.GetChild(2).GetChild(0).GetChild(0).GetChild(2).GetChild(0).gameObject;
        Wheels[3] = TruckBodyContainer.transform.GetChild(2).GetChild(0).GetChild(0).GetChild(3).GetChild(0).gameObject;

        TruckPlacements[0] = TruckBodyContainer.transform.GetChild(2).GetChild(0).GetChild(1).gameObject;
        TruckPlacements[1] = TruckBodyContainer.transform.GetChild(2).GetChild(0).GetChild(2).gameObject;
        TruckPlacements[2] = TruckBodyContainer.transform.GetChild(2).GetChild(0).GetChild(3).gameObject;
        TruckPlacements[3] = TruckBodyContainer.transform.GetChild(2).GetChild(0).GetChild(4).gameObject;
        TruckPlacements[4] = TruckBodyContainer.transform.GetChild(2).GetChild(0).GetChild(5).gameObject;
        TruckPlacements[5] = TruckBodyContainer.transform.GetChild(2).GetChild(0).GetChild(6).gameObject;

        ResultPanel = TruckBodyContainer.transform.GetChild(1).GetChild(2).gameObject;

        WheelCollidersPlacement[0] = TruckBodyContainer.transform.GetChild(2).GetChild(0).GetChild(7).GetChild(0).gameObject;
        WheelCollidersPlacement[1] = TruckBodyContainer.transform.GetChild(2).GetChild(0).GetChild(7).GetChild(1).gameObject;
        WheelCollidersPlacement[2] = TruckBodyContainer.transform.GetChild(2).GetChild(0).GetChild(7).GetChild(2).gameObject;
        WheelCollidersPlacement[3] = TruckBodyContainer.transform.GetChild(2).GetChild(0).GetChild(7).GetChild(3).gameObject;

        Debug.Log(TruckBodyContainer.name);
        LevelManager = TruckBodyContainer.transform.GetChild(0).gameObject;
        RaceTimertxt= TruckBodyContainer.transform.GetChild(1).GetChild(0).GetChild(0).gameObject;

        // StartGame uses every reference bound above, so it must come last.
        StartGame();
    }
    private void StartGame()
    {
        MonoSingleton<SoundManager>.Instance.BackgroundMusic.Stop();

        LevelManager.SetActive(true);
        // Driving stays off until GameStartIn reaches zero.
        CanDrive = false;

        if (MonoSingleton<GameManager>.Instance.gameType == GameCategory.Normal)
        {
            rsc = MonoSingleton<DataController>.Instance.GetRaceDetails(MonoSingleton<GameManager>.Instance.LevelID);
        }
        else if (MonoSingleton<GameManager>.Instance.gameType == GameCategory.Career)
        {
            crd = MonoSingleton<DataController>.Instance.getCareerDetails(MonoSingleton<CareerManager>.Instance.CareerID);
        }

        // InstantiateTruck reads Wheels, Mufflers and TruckBodyContainer, so it needs the bindings
        // from ManageGameObjects.
        InstantiateTruck();
        transform.position = new Vector3(0, 0, 0);
        time = 3;
        SetPlayerTime = false;

        MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance.RaceStart);

        // The first call comes after one second, then one per second, until GameStartIn cancels
        // it.
        InvokeRepeating("GameStartIn", 1, 1);
    }

    private void Update()
    {
        if (IsTimerCounter)
        {
            RaceTimeCounter += Time.deltaTime;
            // The "00.00" format pads and rounds, so 7.256 seconds shows as "07.26".
            RaceTimertxt.GetComponent<Text>().text = RaceTimeCounter.ToString("00.00");
        }

        if (FindPlayer)
        { 
            if (GameObject.FindGameObjectWithTag("Vehicle"))
            {
                ManageGameObjects();
            }
        }
    }

    /// <summary>
    /// Copies the running counter only for the player; OpponentTimer is not written here, only
    /// logged.
    /// </summary>
    public void SetTimer(bool _isPlayer)
    {
        if (_isPlayer)
        {
            PlayerTimer = RaceTimeCounter;
        }

        Debug.Log(PlayerTimer + "vs" + OpponentTimer);

    }
    /// <summary>
    /// First hides every wheel variant and muffler, then builds each truck entry marked
    /// _isselected; with more than one, the last sets TruckCat, TruckPlayerBody and
    /// HaveTruckInjectors.
    /// </summary>
    private void InstantiateTruck()
    {
        Truck_data = MonoSingleton<DataController>.Instance.Truck_data;
        foreach (var wheel in Wheels)
        {
            foreach (Transform child in wheel.transform)
            {
                child.gameObject.SetActive(false);
            }

        }
        foreach (var item in Mufflers)
        {
            item.SetActive(false);
        }

        foreach (var item in Truck_data._data)
        {
            if (item._isselected)
            {
                TruckCat = item._tc;
                // Truck ids start at 1, so id 1 uses TruckDummy[0]. The body spawns at the
                // container's position and rotation.
                TruckPlayerBody = Instantiate(MonoSingleton<TruckShop>.Instance.TruckDummy[item._TruckId - 1], TruckBodyContainer.transform.position, TruckBodyContainer.transform.rotation);         
                TruckPlayerBody.SetActive(true);

                TruckPlayerBody.transform.parent = TruckBodyContainer.transform;
                // The body prefab's tag selects both the muffler smoke point and the placement
                // slot below.
                string Tag = TruckPlayerBody.tag;
                CheckMuffler(item._tc, Tag);

                // A selected WheelID turns on that variant on all four wheels; WheelID 3 activates
                // child 2 of each.
                foreach (var wheelInfo in item.wheelInventoryinfo)
                {
                    if (wheelInfo._isselected)
                    {
                        foreach (var wheel in Wheels)
                        {
                            wheel.transform.GetChild(wheelInfo.WheelID - 1).gameObject.SetActive(true);
                        }
                    }
                }
               

                // HaveTruckInjectors is true only for truck id 18.
                if (item._TruckId == 18)
                {
                    HaveTruckInjectors = true;
                }
                else
                {
                    HaveTruckInjectors = false;
                }
                // Placement runs after parenting, so the body ends at the slot's position.
                SetTruckPlacement(Tag);
            }
        }

    }

    /// <summary>
    /// The category picks the muffler (ProStock 0, ProStreet and SuperStreet 1, ProDiesel 2) and
    /// the tag picks its smoke point. With a tag not listed, the muffler stays active at its
    /// current spot. Example: ProStreet with "Placement3" moves Mufflers[1] to SmokePlacements[3].
    /// </summary>
    private void CheckMuffler(TruckCategory _tc, string tag)
    {

        switch (_tc)
        {
            case TruckCategory.ProStock:
                Mufflers[0].SetActive(true);
                if (tag == "Placement1" || tag == "Placement2" || tag == "Placement3")
                {
                    Mufflers[0].transform.position = SmokePlacements[0].position;
                }
                if (tag == "Placement5")
                {
                    Mufflers[0].transform.position = SmokePlacements[1].position;
                }
                break;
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
            // Same muffler and smoke points as ProStreet.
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
            case TruckCategory.ProDiesel:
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
            default:
                break;

        }
    }
    /// <summary>
    /// Maps "PlacementN" to index N-1, so "Placement4" opens slot 3; any other tag leaves the body
    /// at the container's position.
    /// </summary>
    private void SetTruckPlacement(string _tag)
    {
        Debug.Log("works");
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



            default:
                break;
        }

    }
    /// <summary>
    /// Each slot needs child 0 with four children, which become the positions of the four wheel
    /// collider objects.
    /// </summary>
    private void Openplacement(int _placementid)
    {
        TruckPlayerBody.transform.position = TruckPlacements[_placementid].transform.position;
        WheelCollidersPlacement[0].transform.position = TruckPlacements[_placementid].transform.GetChild(0).transform.GetChild(0).transform.position;
        WheelCollidersPlacement[1].transform.position = TruckPlacements[_placementid].transform.GetChild(0).transform.GetChild(1).transform.position;
        WheelCollidersPlacement[2].transform.position = TruckPlacements[_placementid].transform.GetChild(0).transform.GetChild(2).transform.position;
        WheelCollidersPlacement[3].transform.position = TruckPlacements[_placementid].transform.GetChild(0).transform.GetChild(3).transform.position;
    }

    /// <summary>
    /// Starting from 3, ticks show "2" and "1"; the third tick sets time to 0, enables driving and
    /// timing, and hides the label.
    /// </summary>
    void GameStartIn()
    {
        time -= 1;
        gamesstartsintxt.GetComponent<Text>().text = time.ToString();

        if (time <= 0)
        {
            CanDrive = true;
            IsTimerCounter = true;
            gamesstartsintxt.gameObject.SetActive(false);
            // With no arguments, this cancels every pending Invoke on this component, including a
            // GameOver queued by InvokeGameOver.
            CancelInvoke();
        }
    }


    public void PointerUpSlider()
    {
        stopcar = true;
        Debug.Log("pointer up");

    }
    /// <summary>
    /// Stops the car at once; the result panel appears _timer seconds later.
    /// </summary>
    public void InvokeGameOver(float _timer)
    {
        stopcar = true;
        CanDrive = false;
        Invoke("GameOver", _timer);

    }
    /// <summary>
    /// Can be called directly to skip the delay.
    /// </summary>
    public void GameOver()
    {

        stopcar = true;


        CanDrive = false;
        ResultPanel.SetActive(true);

    }


    /// <summary>
    /// Reward and XP are granted only when succes is set; ending the game and restarting sound
    /// happen either way.
    /// </summary>
    public void Unload()
    {
        if (succes)
        {
            if (MonoSingleton<GameManager>.Instance.gameType == GameCategory.Normal)
            {
                // Normal mode reads rsc, which StartGame filled only for Normal races.
                MonoSingleton<ShopInventory>.Instance.AddAmount(rsc.Payout);//amount is number of coins you get
                MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance._CoinCollect);
            }
            else if (MonoSingleton<GameManager>.Instance.gameType == GameCategory.Career)
            {
                // Career mode reads crd, filled only for Career races.
                MonoSingleton<ShopInventory>.Instance.AddAmount(crd.Award);//amount is number of coins you get
                MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance._CoinCollect);

                MonoSingleton<CareerManager>.Instance.checkMap();
            }

            MonoSingleton<DataController>.Instance.UpgradeXP();
            MonoSingleton<TruckShop>.Instance.CheckPlayerXP();
        }

        MonoSingleton<GameManager>.Instance.GameEnd();
        MonoSingleton<SoundManager>.Instance.Start();
    }

}
