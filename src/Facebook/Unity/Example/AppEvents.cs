/*
 * Example menu whose button logs an achievement-unlocked app event with a description parameter
 * and no value, then writes the app's analytics page address to the log view.
 */
namespace Facebook.Unity.Example
{
    using System.Collections.Generic;

    internal class AppEvents : MenuBase
    {
        protected override void GetGui()
        {
            if (Button("Log FB App Event"))
            {
                this.Status = "Logged FB.AppEvent";
                string eventName = AppEventName.AchievementUnlocked;
                // A null value sum sends the event without a numeric value.
                float? nullableFloat = null;
                var dict = new Dictionary<string, object>();
                dict.Add(AppEventParameterName.Description, "Clicked 'Log AppEvent' button");
                FB.LogAppEvent(eventName, nullableFloat, dict);

                LogView.AddLog(string.Format("You may see results showing up at https://www.facebook.com/analytics/{0}", FB.AppId));
            }
        }
    }
}
