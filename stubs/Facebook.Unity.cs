// Stand-in for the Facebook SDK for Unity: answers as on an Android phone where nobody is logged in to
// Facebook. App events and purchases are logged (Debug.Log); FB.AppId comes from the FB_APP_ID environment
// variable; Canvas.Pay (a web-canvas call) answers unpaid.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }
        string RawResult { get; }
        bool Cancelled { get; }
    }

    public interface IAppLinkResult : IResult { }
    public interface IAccessTokenRefreshResult : IResult { }
    public interface IPayResult : IResult { }

    /// <summary>A reply as the SDK's native side sends it: raw JSON, with "error" and "cancelled" read out.</summary>
    internal class Result : IAppLinkResult, IAccessTokenRefreshResult, IPayResult
    {
        public string RawResult { get; }
        public string Error { get; }
        public bool Cancelled { get; }

        public Result(string rawResult)
        {
            RawResult = rawResult;
            var reply = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(rawResult);
            Error = reply.TryGetValue("error", out var e) ? e.GetString() : null;
            Cancelled = reply.TryGetValue("cancelled", out var c) && c.ValueKind == JsonValueKind.True;
        }

        public override string ToString() { return RawResult; }
    }

    public static class Constants
    {
        public static bool IsMobile { get { return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer; } }
    }

    public static class AppEventName { public const string AchievementUnlocked = "fb_mobile_achievement_unlocked"; }
    public static class AppEventParameterName { public const string Description = "fb_description"; }

    public static class FB
    {
        public static string AppId { get { return Environment.GetEnvironmentVariable("FB_APP_ID") ?? "YOUR_FACEBOOK_APP_ID"; } }

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            Debug.Log("FB app event " + logEvent + (valueToSum.HasValue ? " " + valueToSum : "") + Params(parameters));
        }

        public static void LogPurchase(float logPurchase, string currency = null, Dictionary<string, object> parameters = null)
        {
            Debug.Log("FB purchase " + logPurchase + " " + currency + Params(parameters));
        }

        // An app opened from the launcher carries no link.
        public static void GetAppLink(FacebookDelegate<IAppLinkResult> callback)
        {
            callback(new Result("{\"url\":\"\"}"));
        }

        static string Params(Dictionary<string, object> p)
        {
            return p == null ? "" : " {" + string.Join(", ", p.Select(kv => kv.Key + ": " + kv.Value)) + "}";
        }

        public static class Mobile
        {
            public static void RefreshCurrentAccessToken(FacebookDelegate<IAccessTokenRefreshResult> callback = null)
            {
                callback?.Invoke(new Result("{\"error\":\"user is not logged in\"}"));
            }

            // The install came from no ad, so there is no deferred link.
            public static void FetchDeferredAppLinkData(FacebookDelegate<IAppLinkResult> callback = null)
            {
                callback?.Invoke(new Result("{\"url\":\"\"}"));
            }
        }

        public static class Canvas
        {
            public static void Pay(string product, string action = "purchaseitem", int quantity = 1, int? quantityMin = null,
                int? quantityMax = null, string requestId = null, string pricepointId = null, string testCurrency = null,
                FacebookDelegate<IPayResult> callback = null)
            {
                callback?.Invoke(new Result(JsonSerializer.Serialize(new Dictionary<string, string> {
                    { "error", "not paid: " + quantity + " x '" + product + "' (" + action + ") needs Facebook payments on the web canvas" } })));
            }
        }
    }
}
