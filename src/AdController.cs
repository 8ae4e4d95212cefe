/// <summary>
/// Session-wide ad flags shared by the ad scripts. AdMob is the first network for banners and
/// interstitials; Audience Network is its fallback.
/// </summary>
public static class AdController
{
    public static bool AdsPreloaded;
    public static bool AdmobFirstBanner = true;
    public static bool AdmobFirstInsterstitial = true;
    public static bool InterstitialShown;
    public static bool InterstitialLoaded;
}
