/*
 * Runs the garage: showing any truck or wheel from DataController's list, buying or selecting
 * trucks with points, and gating tuning items by player level. Trucks and wheels are addressed by
 * one-based ids, and every array is read at id - 1. The selected truck is whichever entry has
 * _isselected set. Select clears the flag on every other entry and saves, and most properties read
 * that truck, so they need one to exist.
 */
using UnityEngine;
using UnityEngine.UI;

public class TruckShop : MonoSingleton<TruckShop>
{
    public enum UnlockItems { RPM, FinalGearRatio, ShiftDuration, ShiftUpRPM }

    // Truck bodies, indexed by TruckId - 1; each is tagged with its placement.
    public GameObject[] TruckDummy;
    // The wheels shown on the menu truck, indexed by WheelID - 1.
    public GameObject[] Wheels;
    public Text TruckName, TruckClass, TruckParts, TruckPrice;
    public Text WheelName, WheelPrice;
    public Text PartName;
    public Text LevelText;
    public bool isRewardTime;

    /// <summary>
    /// One-based id of the truck last shown with GetTruckInformation; BuyTruck acts on it, so
    /// before any browsing it buys truck 1.
    /// </summary>
    int shownTruck = 1;
    static readonly int[] ThreeTruckDeal = { 15, 16, 17 };
    /// <summary>
    /// Order matches the parts array built in GetTruckInformation.
    /// </summary>
    static readonly string[] PartNames = { "INTERCOOLER", "PUMP", "RODS", "INJECTORS", "TURBO", "BDX TUNER", "CONVERTER" };

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // Trucks are hidden first, and only once some truck has ever been selected is it shown
        // with its fitted wheels.
        DisableAllTrucks();
        if (FirstTruckBuy())
        {
            CheckTruckBought();
            CheckWheel();
        }
        CheckPlayerXP();
    }

    TruckInventory Selected
    {
        get { return DataController.Instance.SelectedTruck(); }
    }

    /// <summary>
    /// 0 means no truck is selected; TruckTagPlacement and the tuning values below read the
    /// selected truck directly and need one.
    /// </summary>
    public int SelectedTruckID { get { return Selected == null ? 0 : Selected._TruckId; } }
    public string TruckTagPlacement { get { return TruckDummy[SelectedTruckID - 1].tag; } }
    public int Damp { get { return Selected.Damp; } }
    public int ShiftUpRpm { get { return Selected.ShiftUpRPM; } }
    public int MinimumRPM { get { return Selected.MinRPM; } }
    public int MaxRPM { get { return Selected.MaxRPM; } }
    public float FinalGear { get { return Selected.FinalGear; } }
    public float Shift { get { return Selected.Shift; } }

    public bool FirstTruckBuy()
    {
        return PlayerPrefs.HasKey("FirstTruckBuy");
    }

    public void GetTruckInformation(int id)
    {
        shownTruck = id;
        TruckInventory truck = DataController.Instance.Get_Data()[id - 1];
        TruckName.text = DataController.TruckNames[id - 1];
        TruckClass.text = "CLASS: " + truck._tc;
        int[] parts = { truck._interCooler, truck._pump, truck._Rods, truck._injectors, truck._Turbo, truck._BDXTuner, truck._Converter };
        string list = "";
        // A part counts when its level is above 0, so intercooler 1 and turbo 2 with the rest 0
        // gives "PARTS: INTERCOOLER, TURBO".
        for (int i = 0; i < parts.Length; i++)
            if (parts[i] > 0) list += (list == "" ? "" : ", ") + PartNames[i];
        TruckParts.text = "PARTS: " + (list == "" ? "STOCK" : list);
        // Selected takes precedence over owned, which takes precedence over the price.
        TruckPrice.text = truck._isselected ? "SELECTED" : truck._isbought ? "OWNED" : DataController.TruckPrices[id - 1] + " POINTS";
        DisableAllTrucks();
        TruckDummy[id - 1].SetActive(true);
    }

    // The shop's buy button: buys the shown truck with points, or selects it when owned.
    public void BuyTruck()
    {
        TruckInventory truck = DataController.Instance.Get_Data()[shownTruck - 1];
        if (!truck._isbought)
        {
            // When points fall short, DeductAmount shows its own message and nothing changes. On
            // success, _isbought is set before Select, whose Save_Data stores both.
            if (!ShopInventory.Instance.DeductAmount(DataController.TruckPrices[shownTruck - 1]))
                return;
            truck._isbought = true;
        }
        Select(truck);
        GetTruckInformation(shownTruck);
        CheckWheel();
    }

    void Select(TruckInventory truck)
    {
        foreach (TruckInventory t in DataController.Instance.Get_Data())
            t._isselected = t == truck;
        PlayerPrefs.SetInt("FirstTruckBuy", 1);
        DataController.Instance.Save_Data();
    }

    public void GetWheelInformation(int id)
    {
        WheelName.text = DataController.WheelNames[id - 1];
        // With no truck selected, every wheel shows its price; only the chosen wheel model stays
        // active.
        WheelInventory wheel = Selected == null ? null : Selected.wheelInventoryinfo[id - 1];
        WheelPrice.text = wheel != null && wheel._isselected ? "FITTED" : wheel != null && wheel.bought ? "OWNED" : DataController.WheelPrices[id - 1] + " POINTS";
        for (int i = 0; i < Wheels.Length; i++)
            Wheels[i].SetActive(i == id - 1);
    }

    public void CheckWheel()
    {
        // Reads wheelInventoryinfo at the same index as Wheels, so each truck's list must be at
        // least as long as Wheels.
        for (int i = 0; i < Wheels.Length; i++)
            Wheels[i].SetActive(Selected != null && Selected.wheelInventoryinfo[i]._isselected);
    }

    public void DisableAllTrucks()
    {
        foreach (GameObject truck in TruckDummy)
            truck.SetActive(false);
    }

    public void CheckTruckBought()
    {
        DisableAllTrucks();
        if (Selected != null)
            TruckDummy[Selected._TruckId - 1].SetActive(true);
    }

    public bool Check3Trucks()
    {
        foreach (int id in ThreeTruckDeal)
            if (!DataController.Instance.Get_Data()[id - 1]._isbought) return false;
        return true;
    }

    public void Buy3Trucks()
    {
        // Marks trucks 15, 16 and 17 owned without taking points, and selects truck 15 only when
        // nothing was selected.
        foreach (int id in ThreeTruckDeal)
            DataController.Instance.Get_Data()[id - 1]._isbought = true;
        if (Selected == null)
            Select(DataController.Instance.Get_Data()[ThreeTruckDeal[0] - 1]);
        DataController.Instance.Save_Data();
        CheckTruckBought();
        CheckWheel();
    }

    // Every 100 XP is a level.
    int Level
    {
        // Integer division, so 250 XP is level 2.
        get { return DataController.Instance.ReturnXP() / 100; }
    }

    public void CheckPlayerXP()
    {
        LevelText.text = "LEVEL " + Level;
    }

    // Level 0 tunes engine rpm; each later item opens one level on.
    public bool UnlockGarageItems(UnlockItems item)
    {
        // An item's enum value is its required level: at level 1, ShiftDuration (2) is refused
        // with "Reach level 2 to unlock this item".
        if (Level >= (int)item)
            return true;
        Message.instance.AppearMessage("Reach level " + (int)item + " to unlock this item");
        return false;
    }

    // Pro Stock trucks run stock suspension; every other class can be tuned.
    public bool IsSuspensionAvailabke()
    {
        // Also false when no truck is selected.
        return Selected != null && Selected._tc != TruckCategory.ProStock;
    }
}
