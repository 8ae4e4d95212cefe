/*
 * Drives the game through the Session helpers' text commands and checks its ad layer. It covers
 * what the start sets up, the fallback between the AdMob and Facebook networks when one has no
 * fill, coins from a rewarded video, the rating window's limits and the cross-sell fields.
 * Assertions read printed lines, either returned by Do or collected by Printed.
 */
using System.Text.RegularExpressions;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The start, ads, the rating window, cross-sell data.</summary>
public class AdsTests : Session
{
    /// <summary>A game over with no points, which restarts the game.</summary>
    static string Restart() => Do("hit Floor", "wait 31");

    [Fact]
    public void Start_preloads_ads_once_and_keeps_the_ad_hub_and_global_state()
    {
        Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
        Assert.True(AdsManager.Instance);
        Assert.NotNull(GameObject.Find("GSD"));
        Assert.True(AdController.InterstitialLoaded);
        // The rewarded video is checked only after one 0.02 s frame has run, while the
        // interstitial must be loaded straight after start.
        Do("wait 0.02");
        Assert.True(RewardBasedVideoAd.Instance.IsLoaded());
        Assert.Contains("[AdMob] banner shown", Printed());

        // Going to the menu and back must not show the banner again.
        Do("scene MenuScene", "scene GameScene", "wait 1");
        Assert.DoesNotContain("banner shown", Printed());
    }

    [Fact]
    public void Each_ad_format_falls_back_to_the_other_network_and_a_closed_one_asks_the_preferred()
    {
        Do("nofill admob");
        AdsManager.Instance.RequestBanner();
        AdsManager.Instance.RequestInterstitial();
        Do("wait 0.1", "nofill admob");
        Assert.Contains("[Facebook] banner shown", Printed());
        AdsManager.Instance.ShowInterstitialFacebook();
        Assert.Contains("[Facebook] interstitial shown", Printed());

        // With Facebook out of fill, its interstitial call shows AdMob's instead, and a Facebook
        // banner request ends with an AdMob banner.
        Do("wait 0.1", "nofill facebook");
        AdsManager.Instance.ShowInterstitialFacebook();
        Assert.Contains("[AdMob] interstitial shown", Printed());
        AdsManager.Instance.RequestBannerFacebook();
        Do("wait 0.1");
        Assert.Contains("[AdMob] banner shown", Printed());
    }

    [Fact]
    public void Rewarded_video_gives_sixty_coins_in_the_store_and_nothing_in_the_menu()
    {
        // Coins start at 100, so one store video gives 100 + 60 = 160. In the menu the video still
        // plays to the end, but the total stays 160.
        Do("scene StoreScene", "wait 0.1", "video");
        Assert.Equal(160, PlayerPrefsData.GetCoins());
        Do("scene MenuScene", "wait 0.1");
        Printed();
        AdsManager.Instance.ShowRewardBasedVideo();
        Assert.Contains("watched to the end", Printed());
        Assert.Equal(160, PlayerPrefsData.GetCoins());
    }

    [Fact]
    public void Rating_window_shows_once_a_session_and_never_after_rating()
    {
        // The first game over shows the rating window. Declining closes it and shows an
        // interstitial, and a second game over shows no window.
        Assert.Contains("windows: RatingWindow", Restart());
        Printed();
        Assert.Contains("windows: none", Do("norate"));
        Assert.Contains("[AdMob] interstitial shown", Printed());
        Assert.Contains("windows: none", Restart());

        // Reloading the game scene lets the window show again. After rating, which opens the store
        // page, it stays hidden across reloads.
        Do("scene MenuScene", "scene GameScene");
        Assert.Contains("windows: RatingWindow", Restart());
        Assert.Contains("windows: none", Do("rate"));
        Assert.Matches(new Regex(@"\[browser\] would open market://details\?id="), Printed());
        Do("scene MenuScene", "scene GameScene");
        Assert.Contains("windows: none", Restart());
    }

    [Fact]
    public void Cross_sell_data_is_copied_from_the_global_state_object()
    {
        var gsd = GameObject.Find("GSD").GetComponent<GlobalStateData>();
        AdsManager.Instance.loadCrossadSystemData();
        Assert.Equal(gsd.banners, AdsManager.Instance.banners);
        Assert.Equal(gsd.banners_str, AdsManager.Instance.banners_str);
        Assert.Equal(gsd.inters_str, AdsManager.Instance.inters_str);
    }
}
