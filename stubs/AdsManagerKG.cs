// Plain stand-in for the game's ad manager, which talks to an ad network that is not rebuilt here.
// The show and hide calls print what was asked and show nothing; no rewarded video is ever available,
// and nothing here answers the rewarded-video callbacks.
using UnityEngine;

public class AdsManagerKG : MonoBehaviour
{
    public static bool rewardedVideoAvailability;
    public static bool rewardedVideoCallBackReturned;
    public static bool rewardedVideoCompleted;

    public static void ShowBanner()
    {
        Debug.Log("Ads: ShowBanner");
    }

    public static void HideBanner()
    {
        Debug.Log("Ads: HideBanner");
    }

    public static void ShowVideoInterstitial()
    {
        Debug.Log("Ads: ShowVideoInterstitial");
    }

    public static void ShowStaticInterstitial()
    {
        Debug.Log("Ads: ShowStaticInterstitial");
    }

    public static void CheckRewardedVideoInterstitialAvailablity()
    {
        Debug.Log("Ads: CheckRewardedVideoInterstitialAvailablity");
    }

    public static void ShowRewardedVideoInterstitial()
    {
        Debug.Log("Ads: ShowRewardedVideoInterstitial");
    }
}
