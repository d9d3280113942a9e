using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu scene's SDK objects: Play Services, Dravario, Facebook, the store, the Facebook example
/// menus (drawn from OnGUI, reached by gui lines) and the Play Games buttons.
/// </summary>
public static class SdkObjects
{
    public static void Build()
    {
        new GameObject("PlayServices").AddComponent<PlayServices>();
        new GameObject("Dravario").AddComponent<Dravario>();
        new GameObject("FacebookMAnager").AddComponent<FacebookMAnager>();
        new GameObject("IAPManager").AddComponent<IAPManager>();

        // The menus are internal to the game, so they are added by type name.
        var menus = new GameObject("FacebookMenus");
        foreach (var menu in new[] { "AccessTokenMenu", "AppEvents", "AppLinks", "Pay" })
            menus.AddComponent(Type.GetType("Facebook.Unity.Example." + menu + ", Game", true));

        new GameObject("LeaderboardButton").AddComponent<Button>().onClick
            .AddListener(() => PlayServices.Instance.LeaderBoard_Click("YOUR_PRO_STOCK_LEADERBOARD_ID"));
        new GameObject("AchievementButton").AddComponent<Button>().onClick
            .AddListener(() => PlayServices.Instance.Achievement_Click());
    }
}
