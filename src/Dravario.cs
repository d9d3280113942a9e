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
        customEventId = config.AdjustCustomEvent;
        tutorialEventId = config.AdjustTutorialComplete;
    }

    public void SampleSendAdjustEvent(string token)
    {
        Adjust.trackEvent(new AdjustEvent(token));
    }
}
