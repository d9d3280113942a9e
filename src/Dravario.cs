using com.adjust.sdk;
using DravaRio;
using UnityEngine;

/// <summary>
/// Sends the game's Adjust events with the event tokens of the DravaRioSDKConfig asset.
/// </summary>
public class Dravario : MonoSingleton<Dravario>
{
    public string customEventId;
    public string tutorialEventId;

    void Awake()
    {
        Instance = this;
        DravaRioSDKConfig config = DravaRioSDKConfig.LoadFromResources();
        if (config == null)
        {
            Debug.LogWarning("DravaRioSDKConfig not found in Resources; Adjust events have no token");
            return;
        }
        customEventId = config.AdjustCustomEvent;
        tutorialEventId = config.AdjustTutorialComplete;
    }

    public void SampleSendAdjustEvent(string token)
    {
        Adjust.trackEvent(new AdjustEvent(token));
    }
}
