using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class WheelInventory
{
    public int WheelID;
    public bool _isselected;
    public bool bought;
}

[Serializable]
public class TruckInventory
{
    public int _TruckId;
    public TruckCategory _tc;
    public bool _isbought;
    public bool _isselected;
    public int _power1, _power2, _power3, _power4, _power5, _power6;
    public int _interCooler, _pump, _Rods, _injectors, _Turbo, _BDXTuner, _Converter;
    public int Fuel = 16, EngineOil = 23, GearOil = 35;
    public int Damp = 5, MinRPM = 700, MaxRPM = 3500, ShiftUpRPM = 3000;
    public float FinalGear = 3.5f, Shift = 0.5f;
    public List<WheelInventory> wheelInventoryinfo = new List<WheelInventory>();
}

[Serializable]
public class GameData
{
    public List<TruckInventory> _data = new List<TruckInventory>();
}

[Serializable]
public class CareerResult
{
    public int CarrerID;
    public bool Completed;
}

[Serializable]
public class CareerList
{
    public List<CareerResult> _careerdata = new List<CareerResult>();
}

[Serializable]
public class RaceResult
{
    public int _raceid;
    public bool _iscomplete;
}

[Serializable]
public class ResultData
{
    public List<RaceResult> _resultdata = new List<RaceResult>();
}

public class RaceDescription
{
    public string Name, Info;
    public TruckCategory TruckCategories;
    public InventoryType IType;
    public int EntryFee, AIScore, AITorque, Payout;
}

public class CareerDesciption
{
    public string Name;
    public int Entryfee, Goal, CareerAITORQUE, Award;
}

public class DataController : MonoSingleton<DataController>
{
    // The trucks, indexed by TruckId - 1. Parts, in order: intercooler, pump, rods, injectors, turbo, BDX tuner, converter.
    public static string[] TruckNames = { "Rookie Hauler", "Dust Devil", "Farm Hand", "Iron Mule", "Road Runner",
        "Street Brawler", "American Force", "Night Rider", "Smoke Stack", "Blue Bolt",
        "Big Block", "Steel Horse", "Torque Monster", "Black Widow", "Thunder Tear",
        "Country Boy", "Dominance", "Injector King", "Diesel Demon", "Black Smoke" };
    public static TruckCategory[] TruckClasses = {
        TruckCategory.ProStock, TruckCategory.ProStock, TruckCategory.ProStock, TruckCategory.ProStock, TruckCategory.ProStock,
        TruckCategory.ProStreet, TruckCategory.ProStreet, TruckCategory.ProStreet, TruckCategory.ProStreet, TruckCategory.ProStreet,
        TruckCategory.SuperStreet, TruckCategory.SuperStreet, TruckCategory.SuperStreet, TruckCategory.SuperStreet, TruckCategory.SuperStreet,
        TruckCategory.ProDiesel, TruckCategory.ProDiesel, TruckCategory.ProDiesel, TruckCategory.ProDiesel, TruckCategory.ProDiesel };
    public static int[] TruckPrices = { 2500, 3000, 3500, 4000, 4500, 6000, 7000, 7500, 8000, 8500,
        10000, 11000, 12000, 13000, 14000, 15000, 16000, 18000, 20000, 22000 };
    public static int[] masses = { 2600, 2650, 2700, 2750, 2800, 2850, 2900, 2900, 2950, 3000,
        3050, 3100, 3150, 3200, 3250, 3300, 3350, 3400, 3450, 3500 };
    static string[] TruckParts = { "0000000", "1000000", "0100000", "1100000", "0010000",
        "1010000", "1100100", "0110000", "1110000", "1100010",
        "1110100", "1110010", "1110110", "1110001", "1110101",
        "1100101", "1110111", "1111111", "1110111", "1110111" };
    public static string[] WheelNames = { "Stock Rims", "Chrome Spokes", "Black Steel", "Beadlock Pro" };
    public static int[] WheelPrices = { 0, 800, 1200, 2000 };

    static RaceDescription Race(string name, string info, TruckCategory tc, InventoryType part, int fee, int ai, int torque, int payout)
    {
        return new RaceDescription { Name = name, Info = info, TruckCategories = tc, IType = part, EntryFee = fee, AIScore = ai, AITorque = torque, Payout = payout };
    }

    // Indexed by LevelID; 0 is the quick race.
    static RaceDescription[] Races = {
        Race("QUICK RACE", "Race any truck against a random rival.", TruckCategory.any, InventoryType.None, 0, 0, 0, 100),
        Race("ROOKIE RACE", "Open to every truck.", TruckCategory.any, InventoryType.None, 100, 50, 2200, 250),
        Race("175 FEET", "Pro Stock trucks only.", TruckCategory.ProStock, InventoryType.None, 150, 60, 2400, 350),
        Race("COOL AIR", "Any truck with an intercooler.", TruckCategory.any, InventoryType.Turbo_InterCooler, 200, 70, 2500, 450),
        Race("GULP GULP", "Any truck with a fuel pump.", TruckCategory.any, InventoryType.Fuel_Pump, 250, 80, 2700, 550),
        Race("200 FEET", "Pro Street trucks only.", TruckCategory.ProStreet, InventoryType.None, 300, 90, 2900, 650),
        Race("INTERNALLY STRONG", "Any truck with engine rods.", TruckCategory.any, InventoryType.Engine_Rod, 400, 100, 3100, 800),
        Race("STAINLESS DIESEL", "Pro Diesel trucks only.", TruckCategory.ProDiesel, InventoryType.None, 500, 110, 3300, 1000),
        Race("TURBO PULL", "Any truck with a turbo.", TruckCategory.any, InventoryType.Turbo_Turbo, 600, 120, 3500, 1200),
        Race("AMERICAN FORCE", "The American Force truck only.", TruckCategory.ProStreet, InventoryType.None, 700, 130, 3700, 1500),
        Race("BIG BOOST", "Pro Diesel trucks with injectors.", TruckCategory.ProDiesel, InventoryType.Fuel_Injectors, 800, 140, 4000, 1800) };

    static CareerDesciption[] Careers = {
        new CareerDesciption { Name = "ROOKIE", Entryfee = 200, Goal = 60, CareerAITORQUE = 2500, Award = 600 },
        new CareerDesciption { Name = "CLUB", Entryfee = 400, Goal = 90, CareerAITORQUE = 3000, Award = 1200 },
        new CareerDesciption { Name = "PRO", Entryfee = 800, Goal = 120, CareerAITORQUE = 3600, Award = 2500 } };

    public string[] RandomPlayerNames = { "Hank", "Dusty", "Bubba", "Lou", "Cody", "Earl", "Wade", "Jolene" };

    public GameData Truck_data;
    public CareerList CareerData;
    public ResultData Result_Data;

    void Awake()
    {
        Instance = this;
        Truck_data = Load<GameData>("GameData");
        CareerData = Load<CareerList>("CareerData");
        Result_Data = Load<ResultData>("ResultData");
        if (Truck_data._data.Count == 0)
        {
            for (int i = 0; i < TruckNames.Length; i++)
            {
                TruckInventory t = new TruckInventory { _TruckId = i + 1, _tc = TruckClasses[i] };
                int p = 2000 + TruckPrices[i] / 10;
                t._power1 = p; t._power2 = p - 100; t._power3 = p - 200; t._power4 = p - 300; t._power5 = p - 400; t._power6 = p - 500;
                string parts = TruckParts[i];
                t._interCooler = parts[0] - '0'; t._pump = parts[1] - '0'; t._Rods = parts[2] - '0'; t._injectors = parts[3] - '0';
                t._Turbo = parts[4] - '0'; t._BDXTuner = parts[5] - '0'; t._Converter = parts[6] - '0';
                for (int w = 1; w <= WheelNames.Length; w++)
                    t.wheelInventoryinfo.Add(new WheelInventory { WheelID = w, _isselected = w == 1, bought = w == 1 });
                Truck_data._data.Add(t);
            }
            for (int i = 1; i <= Careers.Length; i++)
                CareerData._careerdata.Add(new CareerResult { CarrerID = i });
            for (int i = 1; i < Races.Length; i++)
                Result_Data._resultdata.Add(new RaceResult { _raceid = i });
        }
    }

    static T Load<T>(string key) where T : new()
    {
        return PlayerPrefs.HasKey(key) ? JsonUtility.FromJson<T>(PlayerPrefs.GetString(key)) : new T();
    }

    public List<TruckInventory> Get_Data() { return Truck_data._data; }
    public List<CareerResult> GetCareerResult() { return CareerData._careerdata; }
    public List<RaceResult> GetResult() { return Result_Data._resultdata; }
    public RaceDescription GetRaceDetails(int levelId) { return Races[levelId]; }
    public CareerDesciption getCareerDetails(int id) { return Careers[id - 1]; }

    public void Save_Data()
    {
        PlayerPrefs.SetString("GameData", JsonUtility.ToJson(Truck_data));
        PlayerPrefs.SetString("CareerData", JsonUtility.ToJson(CareerData));
        PlayerPrefs.SetString("ResultData", JsonUtility.ToJson(Result_Data));
        PlayerPrefs.Save();
    }

    public TruckInventory SelectedTruck()
    {
        foreach (TruckInventory t in Truck_data._data)
            if (t._isselected) return t;
        return null;
    }

    public int ReturnXP() { return PlayerPrefs.GetInt("XP"); }
    public void UpgradeXP() { PlayerPrefs.SetInt("XP", ReturnXP() + 25); }

    // A normal race burns fuel and wears both oils of the selected truck.
    public void DeductAndSaveServices()
    {
        TruckInventory t = SelectedTruck();
        t.Fuel = Mathf.Max(0, t.Fuel - 4);
        t.EngineOil = Mathf.Max(0, t.EngineOil - 3);
        t.GearOil = Mathf.Max(0, t.GearOil - 5);
        Save_Data();
    }

    public void SaveGarage(int damp, float finalGear, int minRpm, int maxRpm, float shift, int shiftUp)
    {
        TruckInventory t = SelectedTruck();
        t.Damp = damp; t.FinalGear = finalGear; t.MinRPM = minRpm; t.MaxRPM = maxRpm; t.Shift = shift; t.ShiftUpRPM = shiftUp;
        Save_Data();
    }

    public void VictoryComplete(int levelId)
    {
        foreach (RaceResult r in Result_Data._resultdata)
            if (r._raceid == levelId) r._iscomplete = true;
        Save_Data();
    }

    public void SaveMileStones(int races) { PlayerPrefs.SetInt("RaceComp", PlayerPrefs.GetInt("RaceComp") + races); }

    // Winning a career opens the next one.
    public void UnlockCareer(int careerId)
    {
        foreach (CareerResult c in CareerData._careerdata)
            if (c.CarrerID == careerId + 1) c.Completed = true;
        Save_Data();
    }
}
