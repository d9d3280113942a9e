/*
 * Fills the result panel of a networked race when it is enabled, using the networking game
 * controller's finish flag and player time. A crossed finish line shows success in dark green and
 * turns on the shop's reward flag. Otherwise the time turns red, success is cleared, and 25 coins
 * are added immediately.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultScore_Networking : MonoBehaviour
{

    public Text Distancegainedtxt, Title, DistanceTxt, PlayerTimerTxt, OPPONENTimerTxt, PRTxt, PRSuccessTxt,Points;

    public int feet;
    int injectorsRace;
    TruckCategory _rc, _tc;
    int TimeToPost;

    Color DarkGreen;

    void OnEnable()
    {

        // succes starts true and is set to false in the failure branch below.
        MonoSingleton_Networking<GamePlayController_NetWorking>.Instance.succes = true;

        // The reward flag is reset on every enable and set again only on success.
        MonoSingleton<TruckShop>.Instance.isRewardTime = false;
        Title.text = "RACE COMPLETE";
        PlayerTimerTxt.text = MonoSingleton_Networking<GamePlayController_NetWorking>.Instance.PlayerTimer.ToString("00.00") + " sec";

        // The time is stored in hundredths as a whole number, so 12.345 seconds becomes 1234.
        TimeToPost = (int)(MonoSingleton_Networking<GamePlayController_NetWorking>.Instance.PlayerTimer * 100);

        PRTxt.text = "RACE:";
        if (MonoSingleton_Networking<GamePlayController_NetWorking>.Instance.FinishLineCol)
        {
            PRSuccessTxt.text = "SUCCESSFUL";
            MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance._CrowdCheer);
            ColorUtility.TryParseHtmlString("#2BA513FF", out DarkGreen);
            PlayerTimerTxt.GetComponent<Text>().color = DarkGreen;
            MonoSingleton<TruckShop>.Instance.isRewardTime = true;
            MonoSingleton_Networking<GamePlayController_NetWorking>.Instance.succes = true;

        }
        else
        {

            PlayerTimerTxt.GetComponent<Text>().color = Color.red;
            PRSuccessTxt.text = "Fail";
            MonoSingleton_Networking<GamePlayController_NetWorking>.Instance.succes = false;
            Points.text = "25";
            // The consolation coins are credited as soon as the panel opens.
            MonoSingleton<ShopInventory>.Instance.AddAmount(25);
        }

    }
}
