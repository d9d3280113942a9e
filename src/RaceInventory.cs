/*
 * Fills the race info panel for the race a menu button picks, then starts that race through
 * GameManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class RaceInventory : MonoSingleton<RaceInventory>
{
    // The race info panel.
    public Text RaceName, RaceInfo, RaceClass, RaceFee;

    void Awake()
    {
        Instance = this;
    }

    // Shows race index + 1 (its LevelID) and starts its entry.
    public void GetRaceType(int index)
    {
        // Buttons pass a zero-based index while races are looked up by one-based LevelID, so index
        // 0 shows and starts level 1.
        int levelId = index + 1;
        RaceDescription race = DataController.Instance.GetRaceDetails(levelId);
        RaceName.text = race.Name;
        RaceInfo.text = race.Info;
        // The NEEDS part is added only when the race names an inventory type other than None.
        RaceClass.text = "CLASS: " + (race.TruckCategories == TruckCategory.any ? "ANY" : race.TruckCategories.ToString())
            + (race.IType == InventoryType.None ? "" : "  NEEDS: " + race.IType);
        RaceFee.text = "ENTRY FEE: " + race.EntryFee + "  PAYOUT: " + race.Payout;
        GameManager.Instance.StartTheRace(levelId);
    }
}
