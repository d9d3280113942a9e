/*
 * Fills a milestones panel from the saved completed-race count. RaceClick shows the count, and
 * MilesClick converts it at four races per mile, so 10 races become 2.50.
 */
using UnityEngine;
using UnityEngine.UI;
public class MileStonesManager : MonoSingleton<MileStonesManager>
{
    public Text TitleText, TotalMileStone;

    public void MilesClick()
    {
        TitleText.text = "MILES DRIVEN";

        // A missing key reads as 0, giving 0.00 miles.
        float TotalRaces = PlayerPrefs.GetInt("RaceComp");
        float MilestoneMiles = TotalRaces / 4;

        Debug.Log(MilestoneMiles + " " + PlayerPrefs.GetInt("RaceComp"));

        TotalMileStone.text = "TOTAL MILES DRIVEN" +"\n\n"+ MilestoneMiles.ToString("0.00");
    }

    public void RaceClick()
    {
        TitleText.text = "RACES COMPLETED";

        TotalMileStone.text = "TOTAL RACES " + " COMPLETED" + "\n\n" + PlayerPrefs.GetInt("RaceComp");
    }

}
