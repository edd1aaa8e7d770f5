// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): no ad network is reached. A load
// gets an ad unless the environment variable ADS_FILL is set and does not name "admob"; showing a
// loaded ad prints one line and uses it up until the next LoadAd; a shown rewarded video raises
// OnAdRewarded.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public abstract class AdMobAd
    {
        bool loaded;

        protected void Load()
        {
            string fill = Environment.GetEnvironmentVariable("ADS_FILL");
            loaded = string.IsNullOrEmpty(fill) || Array.IndexOf(fill.Split(','), "admob") >= 0;
        }

        public bool IsLoaded() { return loaded; }

        protected bool ShowLoaded(string kind)
        {
            if (!loaded)
                return false;
            loaded = false;
            Console.WriteLine("[ad] AdMob " + kind + " shown");
            return true;
        }
    }

    public class InterstitialAd : AdMobAd
    {
        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) { Load(); }

        public void Show() { ShowLoaded("interstitial"); }
    }

    public class RewardBasedVideoAd : AdMobAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId) { Load(); }

        public void Show()
        {
            if (ShowLoaded("rewarded video"))
                OnAdRewarded?.Invoke(this, new Reward { Type = "coins", Amount = 1 });
        }
    }
}
