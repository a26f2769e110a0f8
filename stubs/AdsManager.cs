// Stand-in for the ad services (not the real SDKs): logs what was asked and shows no ad.
using UnityEngine;

public static class AdsManager
{
    public static void ShowBanner() => Asked("ShowBanner");
    public static void HideBanner() => Asked("HideBanner");
    public static void ShowAdmobInterstitial() => Asked("ShowAdmobInterstitial");
    public static void ShowHeyzapInterstitial() => Asked("ShowHeyzapInterstitial");
    public static void ShowLeadboltInterstial() => Asked("ShowLeadboltInterstial");

    private static void Asked(string request) => Debug.Log("ads: " + request + " asked, no ad shown");
}
