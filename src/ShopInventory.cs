using UnityEngine;
using UnityEngine.UI;

public class ShopInventory : MonoSingleton<ShopInventory>
{
    public Text PointsText;
    // The turbo upgrade's store sku for each truck, indexed by TruckId - 1.
    public string[] TruckIAP;

    const string PointsKey = "Points";
    const int StartingPoints = 5000;

    void Awake()
    {
        Instance = this;
        TruckIAP = new string[DataController.TruckNames.Length];
        for (int i = 0; i < TruckIAP.Length; i++)
            TruckIAP[i] = "turbotruck" + (i + 1) + "ddrp";
    }

    // The sku of the selected truck's turbo; none before a truck is bought.
    public string TurboIAp
    {
        get { return TruckShop.Instance.SelectedTruckID == 0 ? null : TruckIAP[TruckShop.Instance.SelectedTruckID - 1]; }
    }

    void Start()
    {
        ShowPoints();
    }

    public int Points
    {
        get { return PlayerPrefs.GetInt(PointsKey, StartingPoints); }
    }

    void ShowPoints()
    {
        PointsText.text = Points + " PTS";
    }

    public void AddAmount(int amount)
    {
        PlayerPrefs.SetInt(PointsKey, Points + amount);
        ShowPoints();
    }

    public bool DeductAmount(int amount)
    {
        if (amount > Points)
        {
            Message.instance.AppearMessage("You do not have enough points");
            return false;
        }
        PlayerPrefs.SetInt(PointsKey, Points - amount);
        ShowPoints();
        return true;
    }

    // A paid turbo purchase fits a turbo on the selected truck.
    public void UpgradeTurboLevel()
    {
        TruckInventory truck = DataController.Instance.SelectedTruck();
        if (truck != null)
        {
            truck._Turbo++;
            DataController.Instance.Save_Data();
        }
    }
}
