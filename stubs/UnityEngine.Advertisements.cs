// Stand-in for Unity Ads: a shown ad is always watched to the end (ShowResult.Finished).
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("Unity Ads: showed " + placementId + " to the end");
            showOptions?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
