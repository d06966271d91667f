/*
 * Stand-in for the ad plugin: the AdRequest and AdSize types that the plugin's interfaces in
 * src/GoogleMobileAds name, and GoogleMobileAdsDemoScript, whose ShowInterstitial only says that
 * an interstitial ad would be shown. No ad network is reached.
 */
namespace GoogleMobileAds.Api
{
    public class AdRequest { }

    public class AdSize { }
}

public class GoogleMobileAdsDemoScript : UnityEngine.MonoBehaviour
{
    public void ShowInterstitial() => System.Console.WriteLine("Ad stand-in: an interstitial ad is shown");
}
