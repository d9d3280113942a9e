using UnityEngine;
using UnityEngine.Advertisements;

public class Adsmnger : MonoSingleton<Adsmnger>
{
    // Set before a rewarded ad that pays with a free service refill.
    public bool isServiceReward;

    void Awake()
    {
        Instance = this;
    }

    public void ShowRewardedAd()
    {
        Advertisement.Show("rewardedVideo", new ShowOptions { resultCallback = HandleShowResult });
    }

    // A skipped or failed video pays nothing.
    void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished && isServiceReward)
        {
            ServiceController.Instance.UpgradeServices(true);
            foreach (DialScript dial in FindObjectsOfType<DialScript>())
                dial.UpdateDial();
        }
        isServiceReward = false;
    }
}
