using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Requests and shows the AdMob interstitial for the scene's controllers, which reach it through
/// Instance from their Start.
/// </summary>
public class GoogleMobileAdsScript : MonoBehaviour
{
    public string interstitialAdID;
    public static GoogleMobileAdsScript Instance;
    private InterstitialAd interstitial;

    void Awake ()
    {
        Instance = this;
    }

    public void RequestInterstitial()
    {
        interstitial = new InterstitialAd(interstitialAdID);
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public void ShowInterstitial()
    {
        if (interstitial != null && interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }
}
