// Stand-in for the ad network SDK: rewarded videos count as watched; banners and interstitials are recorded.
using System;

public static class AdNetwork
{
    public static bool bannerShown;
    public static int interstitials;

    public static void ShowRewardedVideo(Action<bool> done) { done(true); }
    public static void ShowBanner() { bannerShown = true; }
    public static void ShowInterstitial() { interstitials++; }
}
