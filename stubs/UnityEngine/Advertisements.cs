// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): no ad network is reached. The network
// has an ad unless the environment variable ADS_FILL is set and does not name "unity"; showing an
// ad prints one line, and a shown video with a callback reports it as finished.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool IsReady(string placementId = "video")
        {
            string fill = Environment.GetEnvironmentVariable("ADS_FILL");
            return string.IsNullOrEmpty(fill) || Array.IndexOf(fill.Split(','), "unity") >= 0;
        }

        public static void Show(string placementId = "video", ShowOptions options = null)
        {
            if (!IsReady(placementId))
                return;
            Console.WriteLine("[ad] Unity Ads " + placementId + " shown");
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
