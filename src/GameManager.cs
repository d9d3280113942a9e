/*
 * Sets up single-player races and multiplayer hosting. It reads the race description and the
 * player's trucks from DataController, picks the AI opponent's speed and torque, and checks that
 * the selected truck may enter: class, fluids and the required part. StartQuickRace and
 * StartTheRace run those checks and show the race message. Play, PlayCareer and DayPlay then
 * charge any fee and call Setup, which loads the selected truck's engine and mass, counts games
 * for ad timing and starts level loading. LevelID, EntryFee, AISpeed, TorqueValue and canplay are
 * set by the earlier calls and read by the later ones.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System;

public class GameManager : MonoSingleton<GameManager> {
	/// <summary>
	/// Truck class the current race requires, copied from the race description. TruckCategory.any
	/// lets every class through in CheckCategory.
	/// </summary>
	public TruckCategory RaceCategory;
	/// <summary>
	/// Class of the selected truck. CheckRaceStatus sets it just before CheckCategory compares it
	/// with RaceCategory.
	/// </summary>
	private TruckCategory _truckCategory;

	private GameData TruckData;
    private ResultData Result_Data;

    private RaceDescription RDesc;

    /// <summary>
    /// Set true by CheckRaceStatus once the truck's fluids are above zero, and by DayPlay. Play
    /// charges the entry fee only when this is true and LevelID is 1 or more.
    /// </summary>
    private bool canplay;
	public float DragWeight;

    [HideInInspector]
	public CareerDesciption crd;

    public GameObject MainMenuCanvas;
    public GameObject VictoryImage;


    /// <summary>
    /// Opponent speed. AllocateSpeed rolls it from the XP band, StartTheRace copies AIScore, and
    /// PlayCareer copies the career Goal.
    /// </summary>
    public int AISpeed;
    public bool IsGameEnd;

    private string type;


   /// <summary>
   /// public variables
   /// </summary>

    public Text Torquetext;
    /// <summary>
    /// Opponent torque, set by the same three paths as AISpeed.
    /// </summary>
    public int TorqueValue;

    public GameCategory gameType;
    public bool VisualWeightMove;


    private InventoryType inv;
    int CareerID;

    public int truck_Mass;
    public Engine eng;
    int truckID;

    public bool timeToDisplayAds;

    string RaceclassMsg;
    /// <summary>
    /// Counts Setup calls. Every fifth call sets timeToDisplayAds.
    /// </summary>
    int GameEnds;

    /// <summary>
    /// While false, the next Setup forces an ad and then sets this true. GameEnd also sets it true.
    /// </summary>
    public bool firsttime;
    public GameObject InterstitialAd;

    public int LevelID
    {
        get;
        private set;
    }

    public string RaceName {
		get;
		private set;
	}

	public string Description {
		get;
		private set;
	}

	public int EntryFee {
		get;
		private set;
	}

	public int GoalScore {
		get;
		private set;
	}

	//To load the shared manager instance
	void Awake() {
		// Set in Awake, which Unity runs before any Start, so other scripts reach
		// GameManager.Instance during their own Start.
		Instance = this;
		
	}

	

	void Start() {
		
	
		TruckData = DataController.Instance.Truck_data;
		// Later methods reload _data with Get_Data before each scan, so they see the truck values
		// as stored at that moment.
		TruckData._data = DataController.Instance.Get_Data ();

       
	}


	/// <summary>
	/// /Victory 
	/// </summary>
	/// <param name="_id">IDofthegame.</param>
	public void OpenVictory(int _id)
	{
        Result_Data = DataController.Instance.Result_Data;
        Result_Data._resultdata = DataController.Instance.GetResult();
       

        // Hidden first, so the image stays hidden when no result matches _id.
        VictoryImage.SetActive(false);
		
		foreach(RaceResult RR in Result_Data._resultdata)
		{
			// Result race ids are one-based and _id is zero-based, so _id 2 matches _raceid 3. If
			// several results match, the last one decides the image.
			if (_id == RR._raceid-1)
				{
               
                Debug.Log(RR._iscomplete);

                VictoryImage.SetActive(RR._iscomplete);

            }

		}
	}

    public void StartQuickRace()
    {

        RDesc = DataController.Instance.GetRaceDetails(0);
        // Quick races use description 0 and level 0. Play therefore never charges their entry fee,
        // because it charges only when LevelID is 1 or more.
        LevelID = 0;

        RaceCategory = RDesc.TruckCategories;
        EntryFee = RDesc.EntryFee;
        TruckData._data = DataController.Instance.Get_Data();

      
        type = "Seconds";
        // The AI values are rolled before CheckRaceStatus shows the race message.
        AllocateSpeed();
        CheckRaceStatus();
    }

    void AllocateSpeed()
    {
        // Integer division turns XP into a band: 250 XP gives band 2, so AISpeed falls in 60 to 84
        // and torque in 2400 to 2749. Unity's int Random.Range excludes its upper bound.
        int XP = DataController.Instance.ReturnXP() / 100;
        // This branch covers bands 0 and 1 and any negative value, so all XP below 200 lands here.
        if (XP <= 1)
        {
            AISpeed = UnityEngine.Random.Range(40, 67);
            TorqueValue = UnityEngine.Random.Range(2100, 2450);
        }
        else if (XP == 2)
        {
            AISpeed = UnityEngine.Random.Range(60, 85);
            TorqueValue = UnityEngine.Random.Range(2400, 2750);
        }
        else if (XP == 3)
        {
            AISpeed = UnityEngine.Random.Range(70, 100);
            TorqueValue = UnityEngine.Random.Range(2600, 2950);
        }

        else if (XP == 4)
        {
            AISpeed = UnityEngine.Random.Range(80, 115);
            TorqueValue = UnityEngine.Random.Range(2800, 3150);
        }

        else if (XP == 5)
        {
            AISpeed = UnityEngine.Random.Range(90, 120);
            TorqueValue = UnityEngine.Random.Range(3000, 3350);
        }

        else if (XP == 6)
        {
            AISpeed = UnityEngine.Random.Range(100, 130);
            TorqueValue = UnityEngine.Random.Range(3100, 3550);
        }

        else if (XP == 7)
        {
            AISpeed = UnityEngine.Random.Range(110, 140);
            TorqueValue = UnityEngine.Random.Range(3200, 3750);
        }

        else if (XP == 8)
        {
            AISpeed = UnityEngine.Random.Range(120, 145);
            TorqueValue = UnityEngine.Random.Range(3500, 4150);
        }

        else if (XP == 9)
        {
            AISpeed = UnityEngine.Random.Range(130, 150);
            TorqueValue = UnityEngine.Random.Range(3700, 4350);
        }

        else if (XP == 10)
        {
            AISpeed = UnityEngine.Random.Range(135, 155);
            TorqueValue = UnityEngine.Random.Range(3900, 4550);
        }

        else if (XP >= 11)
        {
            AISpeed = UnityEngine.Random.Range(140, 160);
            TorqueValue = UnityEngine.Random.Range(4000, 5000);
        }


        Debug.Log("XP Race:" + XP + " " + AISpeed + " " + TorqueValue);
    }

   
  
	//Common Funcitonality
	#region RaceDetails
    public void StartTheRace(int _id)
    {
        RDesc = DataController.Instance.GetRaceDetails(_id);
        LevelID = _id;

        RaceCategory = RDesc.TruckCategories;
        EntryFee = RDesc.EntryFee;
        // Unlike a quick race, fixed AI values come from the race description instead of
        // AllocateSpeed.
        AISpeed = RDesc.AIScore;
        TorqueValue = RDesc.AITorque;
        TruckData._data = DataController.Instance.Get_Data();


        type = "Seconds";
        CheckRaceStatus();
    }
   
   

    bool CheckInventory()
    {
        // Looks up the part that level LevelID requires. The result is true when no part is
        // required, or when the selected truck has more than zero of that part. It stays false
        // when no truck is selected or the part type matches no branch. With several selected
        // trucks, the last one decides.
        RDesc = DataController.Instance.GetRaceDetails(LevelID);
        inv = RDesc.IType;
        bool _toggle = false;
        TruckData._data = DataController.Instance.Get_Data();
        int _id;
        foreach (TruckInventory TI in TruckData._data)
        {
            if (TI._isselected == true)
            {
                Debug.Log(TI._interCooler + "intercooler");
                Debug.Log(inv + " inv ");
                _id = TI._TruckId;
                if (inv == InventoryType.None)
                {
                    _toggle = true;
                }
                else if (inv == InventoryType.Turbo_InterCooler)
                {
                    _toggle = TI._interCooler > 0 ? true : false;
                }
                else if (inv == InventoryType.Fuel_Pump)
                {
                    _toggle = TI._pump > 0 ? true : false;
                }
                else if (inv == InventoryType.Engine_Rod)
                {
                    _toggle = TI._Rods > 0 ? true : false;
                }
                else if (inv == InventoryType.Fuel_Injectors)
                {
                    _toggle = TI._injectors > 0 ? true : false;
                }
                else if (inv == InventoryType.Turbo_Turbo)
                {
                    _toggle = TI._Turbo > 0 ? true : false;
                }
                else if (inv == InventoryType.Fuel_BDXTuner)
                {
                    _toggle = TI._BDXTuner > 0 ? true : false;
                }
                else if (inv == InventoryType.Transmissions_Converter)
                {
                    _toggle = TI._Converter > 0 ? true : false;
                }
            }
        }
        Debug.Log(_toggle);
        return _toggle;
    }


    bool CheckDayInventory()
    {
        // Uses the device's local day. Monday, Wednesday and Friday admit any selected truck; each
        // other day admits one class only. Returns false when no truck is selected.
        DayOfWeek day = DateTime.Now.DayOfWeek;
        bool _toggle = false;
        TruckData._data = DataController.Instance.Get_Data();
        foreach (TruckInventory TI in TruckData._data)
        {
            if (TI._isselected == true)
            {
                if (day == DayOfWeek.Monday || day == DayOfWeek.Wednesday || day == DayOfWeek.Friday)
                {
                    _toggle = true;
                }
                else if (day == DayOfWeek.Tuesday)
                {
                    _toggle = TI._tc == TruckCategory.ProStock ? true : false;
                }
                else if (day == DayOfWeek.Thursday)
                {
                    _toggle = TI._tc == TruckCategory.ProStreet ? true : false;
                }
                else if (day == DayOfWeek.Saturday)
                {
                    _toggle = TI._tc == TruckCategory.SuperStreet ? true : false;
                }
                else if (day == DayOfWeek.Sunday)
                {
                    _toggle = TI._tc == TruckCategory.ProDiesel ? true : false;
                }
            }
        }
        return _toggle;

    }

    public void Play()
    {
        gameType = GameCategory.Normal;

        // When DeductAmount fails, Setup does not run and the race does not start. The else branch
        // starts without any charge when LevelID is 0 or canplay is false.
        if ((LevelID >= 1)&& canplay)
        {
            if (ShopInventory.Instance.DeductAmount(EntryFee))
            {
                Setup();
            }
        }
        else
        {
            Setup();
        }


       
    }

    public void PlayCareer()
    {
        // The fee and AI values come from the career entry at CareerManager's current id. Setup
        // runs only if the fee can be paid.
        crd = DataController.Instance.getCareerDetails(CareerManager.Instance.CareerID);
        gameType = GameCategory.Career;
        EntryFee = crd.Entryfee;
        AISpeed = crd.Goal;
        TorqueValue = crd.CareerAITORQUE;

        if (ShopInventory.Instance.DeductAmount(EntryFee))
        {
            Setup();
        }
    }


    public void DayPlay()
    {
        if (CheckDayInventory())
        {
            gameType = GameCategory.Daily;
            // The leaderboard id carries the upper-case day name, so Monday gives
            // "YOUR_DAILY_MONDAY_LEADERBOARD_ID". No entry fee is charged on this path.
            MonoSingleton<PlayServices>.Instance.LoadScore("YOUR_DAILY_" + DateTime.Now.DayOfWeek.ToString().ToUpper() + "_LEADERBOARD_ID");
            canplay = true;
            AllocateSpeed();
            Setup();

        }
        else
        {
            Message.instance.AppearMessage("YOU MUST HAVE RIGHT CLASS TRUCK TO ENTER THIS RACE");
        }

    }

    public void PlayMultiplayer()
    {
        // Skips Setup, so no game count, no ad flags and no LoadingBar level load. Hosting goes
        // through Unity's networking NetworkManager instead.
        gameType = GameCategory.Multiplayer;
        LoadSelectedTruck();
        MainMenuCanvas.SetActive(false);
        UnityEngine.Networking.NetworkManager.singleton.StartHost();
    }


    public void Setup()
    {
        LoadSelectedTruck();
        Message.instance.CloseMessageBox();
        if (gameType == GameCategory.Normal)
        {
            // Only normal races use up the truck's services through DataController.
            DataController.Instance.DeductAndSaveServices();
        }
        // Both flags are reset on every call. With GameEnds at 5, 10, 15 and so on,
        // timeToDisplayAds becomes true.
        timeToDisplayAds = false;
        InterstitialAd.SetActive(false);
        GameEnds++;
        Debug.Log(GameEnds+"Time to display ad");
        if (GameEnds % 5 == 0 )
        {
            timeToDisplayAds = true;

        }

        if (!firsttime)
        {
            timeToDisplayAds = true;
            firsttime = true;
        }
        // The level load comes last, so the ad flags and truck data are in place before the race
        // scene reads them.
        LoadingBar.Instance.LoadLevel01();
    }

    // The selected truck's engine and mass, for the race's truck.
    void LoadSelectedTruck()
    {
        TruckData._data = DataController.Instance.Get_Data();
        foreach (TruckInventory TI in TruckData._data)
        {
            if (TI._isselected == true)
            {
                // A fresh Engine is built from the six stored power values in order, into
                // powerArray indices 0 to 5.
                eng = new Engine();
                eng.powerArray[0] = TI._power1;
                eng.powerArray[1] = TI._power2;
                eng.powerArray[2] = TI._power3;
                eng.powerArray[3] = TI._power4;
                eng.powerArray[4] = TI._power5;
                eng.powerArray[5] = TI._power6;
                truck_Mass =CheckMass( TI._TruckId);
            }
        }
    }

    int CheckMass(int truckId)
    {
        // masses is indexed by truck id minus one, so truck id 1 reads masses[0].
        int mass = DataController.masses[truckId - 1];
        Debug.Log(mass + " Truck Mass");
        return mass;
    }
    //Used to check the type of race and availability of Inventory
    public void CheckRaceStatus()
    {
        // Checks run in order: truck class, then fuel, engine oil and gear oil above zero, then
        // the required part. Each failure shows its own message, and only a full pass shows the
        // race message. canplay turns true once the fluids pass, even if the part check then
        // fails.
        TruckData = DataController.Instance.Truck_data;
        TruckData._data = DataController.Instance.Get_Data();

        foreach (TruckInventory TI in TruckData._data)
        {
            if (TI._isselected == true)
            {
                _truckCategory = TI._tc;
                truckID = TI._TruckId;
                if (CheckCategory())
                {
                    Debug.Log(TI.Fuel + " Fuel" + TI.EngineOil + " " + TI.GearOil);
                    if (TI.Fuel <= 0 || TI.EngineOil <= 0 || TI.GearOil <= 0)
                    {
                        Message.instance.AppearMessage("Truck needs Service. Go to Service menu");
                    }
                    else
                    {
                        canplay = true;
                        if (CheckInventory())
                        {
                            canplay = true;
                            Message.instance.ShowRaceMessage(EntryFee, GoalScore, type);
                        }
                        else
                        {
                            Message.instance.AppearMessage("You must upgrade your inventory");
                        }

                    }

                }
                else
                {
                    Message.instance.AppearMessage("You must have " + RaceclassMsg + " " + RaceCategory + " Class");
                }
            }
        }
    }

    bool CheckCategory()
    {
        Debug.Log(LevelID+"  tr id "+truckID) ;
        // Cleared first, so a prefix from an earlier level-9 check does not appear in later class
        // messages.
        RaceclassMsg = string.Empty;
        if (RaceCategory == TruckCategory.any)
        {
            return true;
        }
        else
        {
            if (RaceCategory == _truckCategory)
            {
                // Level 9 also demands truck id 7. On failure the prefix is added to the class
                // message built in CheckRaceStatus.
                if (LevelID == 9)
                {
                    if (truckID == 7)
                    {
                        return true;
                    }
                    else
                    {
                        RaceclassMsg = "American force Truck and ";

                        return false;
                    }
                }
                else
                    return true;
            }
            else
                return false;
        }


    }
    public void GetRaceDetails(int _race_ID)
    {
        // Fills only the display name and info text. LevelID, the fee and the AI values are left
        // unchanged.
        RDesc = DataController.Instance.GetRaceDetails(_race_ID);
        RaceName = RDesc.Name;
        Description = RDesc.Info;
        Debug.Log("AI:"+AISpeed+" "+TorqueValue);
    }

    public void GameEnd()
    {
        // Setting firsttime here keeps the next Setup from forcing an ad.
        firsttime = true;
        IsGameEnd = false;
        MainMenuCanvas.SetActive(true);

    }

    private void ShowRewardMessage()
    {

        Message.instance.ShowResultMessage("Watch a Video for 500 Pts", MessageboxCase.WatchAds);

    }
   
	#endregion
}
