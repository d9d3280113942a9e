/*
 * Refills the selected truck's fuel, engine oil and gear oil from the service menu. GetServiceType
 * enables one of six options (a points or a video-ad option for each fluid), sets its cost and
 * fluid kind, and snapshots the truck's current levels. ServiceReward starts a rewarded ad when
 * the chosen fluid is below its cap. UpgradeServices sets the fluid to its cap, charging points
 * unless reward is true, then saves. The caps are fuel 16, engine oil 23 and gear oil 35.
 */
using UnityEngine;
using UnityEngine.UI;

public class ServiceController : MonoSingleton<ServiceController> {


    /// <summary>
    /// Points charged by UpgradeServices on the paid path; 0 for video-ad options.
    /// </summary>
    int CostAmount;
    public Text Price;

    public GameObject[] ServiceButton; 

    /// <summary>
    /// Chosen fluid kind, read by both ServiceReward and UpgradeServices, so GetServiceType must
    /// run first.
    /// </summary>
    public ServicesType _services
    {
        get;
        private set;
    }

    int FuelFill;

    GameData Truck_data;

	// Use this for initialization
	void Awake() {
		Instance = this;
		
	}
	void Start () {
       
	}

    /// <summary>
    /// Copies of the selected truck's levels taken in GetServiceType and updated after a refill.
    /// ServiceReward compares them with the caps.
    /// </summary>
    public int DieselOil;

    public int EngineOil;
    public int GearOil;
    public void GetServiceType(int _ServiceType)
    {
        
        // All buttons are hidden, then the chosen one is shown. A value outside 0 to 5 leaves all
        // of them hidden and keeps the previous cost and fluid kind.
        foreach (GameObject GO in ServiceButton)
        {
            GO.SetActive(false);
        }

        Truck_data = DataController.Instance.Truck_data;
        Truck_data._data = DataController.Instance.Get_Data();
        foreach (TruckInventory TI in Truck_data._data)
        {
            if (TI._isselected == true)
            {
                DieselOil = TI.Fuel;
                EngineOil = TI.EngineOil;
                GearOil = TI.GearOil;
            }
        }

       

            // Even values are the points options and odd values are the video-ad options for the
            // same fluid. For example, 3 selects engine oil at cost 0 with the label "Video Ad".
            switch (_ServiceType)
            {
                case 0:
                    CostAmount = 150; ServiceButton[_ServiceType].SetActive(true); FuelFill = 5; _services = ServicesType.Fuel; Price.text = CostAmount.ToString() + " Points"; break;
                case 1:
                    CostAmount = 0; ServiceButton[_ServiceType].SetActive(true); FuelFill = 16; _services = ServicesType.Fuel; Price.text = "Video Ad"; break;
                case 2:
                    CostAmount = 150; ServiceButton[_ServiceType].SetActive(true); FuelFill = 10; _services = ServicesType.Engine; Price.text = CostAmount.ToString() + " Points"; break;
			case 3:
                    CostAmount = 0; ServiceButton[_ServiceType].SetActive(true); _services = ServicesType.Engine; FuelFill = 23; Price.text = "Video Ad"; break;
			case 4:
                    CostAmount = 275; ServiceButton[_ServiceType].SetActive(true); FuelFill = 15; _services = ServicesType.Gear; Price.text = CostAmount.ToString() + " Points"; break;
			case 5:
                    CostAmount = 0;ServiceButton[_ServiceType].SetActive(true); FuelFill = 35; _services = ServicesType.Gear; Price.text = "Video Ad"; break;
            }
        
	}
	
    public void ServiceReward()
    {
        switch (_services)
        {
            case ServicesType.Fuel:

                if (DieselOil < 16)
                {
                    // The flag is set before the ad is shown, and no ad starts when the fluid is
                    // already at its cap.
                    Adsmnger.Instance.isServiceReward = true; Adsmnger.Instance.ShowRewardedAd();
              
                }

                break;

            case ServicesType.Gear:
                if (GearOil < 35)
                {
                    Adsmnger.Instance.isServiceReward = true; Adsmnger.Instance.ShowRewardedAd();


                }

                break;
            case ServicesType.Engine:
                if (EngineOil < 23)
                {
                    Adsmnger.Instance.isServiceReward = true; Adsmnger.Instance.ShowRewardedAd();


                }

                break;

        }
    }

	public void UpgradeServices(bool reward)
    {

        
        // Reloads the stored trucks, so the refill applies to the current selected entry rather
        // than the snapshot.
        Truck_data = DataController.Instance.Truck_data;
        Truck_data._data = DataController.Instance.Get_Data();
        foreach (TruckInventory TI in Truck_data._data)
        {
            if (TI._isselected == true)
            {
                switch (_services)
                {
                    case ServicesType.Fuel:

                        // The fluid is set to the cap, not increased, so fuel 4 becomes 16. On the
                        // paid path a failed DeductAmount leaves it unchanged.
                        if (TI.Fuel < 16)
                        {
                            
                                if (!reward)
                                {
                                    if (ShopInventory.Instance.DeductAmount(CostAmount))
                                    {
                                        TI.Fuel = 16;
                                        DieselOil = TI.Fuel;
                                    }
                                }
                                else
                                {
                                    TI.Fuel = 16;
                                    DieselOil = TI.Fuel;
                            }
                            
                        }
                        else
                        {
                            Message.instance.AppearMessage("Fuel is full");
                        }

                        break;

                    case ServicesType.Gear:
                        if (TI.GearOil < 35)
                        {
                         
                                if (!reward)
                                {
                                    if (ShopInventory.Instance.DeductAmount(CostAmount))
                                    {
                                        TI.GearOil = 35;
                                        GearOil = TI.GearOil;
                                    }
                                }
                                else
                                {
                                    TI.GearOil = 35;
                                    GearOil = TI.GearOil;
                            }
                            
                        }
                        else
                        {
                            Message.instance.AppearMessage("Gear Oil is full");
                        }

                        break;
                    case ServicesType.Engine:
                        if (TI.EngineOil < 23)
                        {
                            
                                if (!reward)
                                {
                                    if (ShopInventory.Instance.DeductAmount(CostAmount))
                                    {
                                        TI.EngineOil = 23;
                                        EngineOil = TI.EngineOil;
                                    }
                                }
                                else
                                {
                                    TI.EngineOil = 23;
                                    EngineOil = TI.EngineOil;
                            }
                           

                        }
                        else
                        {
                            Message.instance.AppearMessage("Engine Oil is full");
                        }

                        break;

                }
            }
        }
        // Saves after the loop even when nothing changed or the charge failed.
        DataController.Instance.Save_Data();
    
    }
}
