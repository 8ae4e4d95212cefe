using UnityEngine;
using GoogleMobileAds.Api;
using System;
using AudienceNetwork;
using UnityEngine.SceneManagement;

/// <summary>
/// A single ad hub that survives scene loads; on failure each format switches to the other network.
/// </summary>
public class AdsManager : MonoBehaviour
{
    private BannerView bannerView;
    private GoogleMobileAds.Api.InterstitialAd interstitial;
    private RewardBasedVideoAd rewardBasedVideo;

    private AdView bannerViewFacebook;
    private AudienceNetwork.InterstitialAd interstitialFacebook;
    private bool showingAdmob;


    public static AdsManager Instance { get; set; }

    private string bannerId = "YOUR_ADMOB_BANNER_ID";
    private string interstitialId = "YOUR_ADMOB_INTERSTITIAL_ID";
    private string videoId = "YOUR_ADMOB_REWARDED_VIDEO_ID";

    private string fullId = "YOUR_ADMOB_APP_ID";

    private string bannerFBId = "YOUR_FACEBOOK_BANNER_PLACEMENT_ID";
    private string interstitialFBId = "YOUR_FACEBOOK_INTERSTITIAL_PLACEMENT_ID";


    //cross selling banners and interstitial
    public int banners;
    public int inters;
    public string[] banners_str;
    public string[] inters_str;
    private GameObject GSD;
    public bool returning;

    void Awake()
    {
        // The last instance to wake overwrites Instance, with no duplicate check.
        Instance = this;
        DontDestroyOnLoad(this.gameObject);
        PlayerPrefsData.ResetRatingWindowShowed();
    }

    // Use this for initialization
    void Start()
    {
        // Get singleton reward based video ad reference.
        this.rewardBasedVideo = RewardBasedVideoAd.Instance;

        // Called when an ad request has successfully loaded.
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        // Called when an ad request failed to load.
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        // Called when an ad is shown.
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        // Called when the ad starts to play.
        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        // Called when the user should be rewarded for watching a video.
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        // Called when the ad is closed.
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        // Called when the ad click caused the user to leave the application.
        rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
    }

    public void loadCrossadSystemData()
    {
        this.GSD = GameObject.Find("GSD");

        GlobalStateData gsd = this.GSD.GetComponent<GlobalStateData>();
        this.banners = gsd.banners;
        this.banners_str = new string[this.banners];
        for (int i = 0; i < this.banners; i++)
        {
            this.banners_str[i] = gsd.banners_str[i];
        }

        this.inters = gsd.inters;
        this.inters_str = new string[this.inters];
        for (int i = 0; i < this.inters; i++)
        {
            this.inters_str[i] = gsd.inters_str[i];
        }
    }

    #region FACEBOOK

    public void RequestBannerFacebook()
    {
        // The view this replaces, failed or shown, is released first.
        bannerViewFacebook?.Dispose();
        bannerViewFacebook = new AdView(bannerFBId, AudienceNetwork.AdSize.BANNER_HEIGHT_50);
        bannerViewFacebook.Register(gameObject);

        //error callback
        bannerViewFacebook.adViewDidFailWithError = (error) =>
        {
            Debug.Log("Error cargando banner de FB");
            this.RequestBanner();
        };

        //click callback
        bannerViewFacebook.AdViewDidClick = () =>
        {
            // After a click the view is thrown away and a new banner is requested from the
            // preferred network.
            bannerViewFacebook.Dispose();

            if (AdController.AdmobFirstBanner)
                RequestBanner();
            else
                RequestBannerFacebook();
        };

        //Loaded callback
        bannerViewFacebook.AdViewDidLoad = () =>
        {
            Debug.Log("FACEBOOK BANNER SHOWING");
            // The banner is placed 50 units above the bottom of the screen, matching
            // BANNER_HEIGHT_50.
            bannerViewFacebook.Show(AudienceNetwork.Utility.AdUtility.height() - 50d);
        };

        // Initiate a request to load an ad.
        bannerViewFacebook.LoadAd();
    }

    public void RequestInterstitialFacebook()
    {
        Debug.Log("CARGANDO FACEBOOK");
        interstitialFacebook?.Dispose();
        interstitialFacebook = new AudienceNetwork.InterstitialAd(interstitialFBId);

        interstitialFacebook.Register(gameObject);
        // showingAdmob records which network holds the loaded interstitial;
        // ShowInterstitialFacebook uses it to choose which one to show.
        this.showingAdmob = false;
        //error callback
        interstitialFacebook.InterstitialAdDidFailWithError = (error) =>
        {
            Debug.Log("Error cargando interstitial de FB");
            showingAdmob = true;
            RequestInterstitial();
        };

        //Complete callback
        interstitialFacebook.interstitialAdDidClose = () =>
        {
            AdController.InterstitialShown = true;
            if (AdController.AdmobFirstInsterstitial)
                RequestInterstitial();
            else
                RequestInterstitialFacebook();
        };

        interstitialFacebook.InterstitialAdDidLoad = () =>
        {
            AdController.InterstitialLoaded = true;
        };

        interstitialFacebook.LoadAd();
    }

    public void ShowInterstitialFacebook()
    {
        Debug.Log("INTENTANDO MOSTRAR AD ;;; ADMOB = " + this.showingAdmob);
        // The loaded flag is cleared before showing, so callers will not show the same ad twice.
        AdController.InterstitialLoaded = false;
        if (!this.showingAdmob)
        {
            Debug.Log("MOSTRANDO FACEBOOK");
            interstitialFacebook.Show();
        }
        else
        {
            ShowInterstitial();
        }
    }

    #endregion

    #region ADMOB

    public void RequestBanner()
    {
        //banner

        // The view this replaces, failed or shown, is destroyed first.
        this.bannerView?.Destroy();

        // Create a banner view at the bottom of the screen.
        this.bannerView = new BannerView(bannerId, GoogleMobileAds.Api.AdSize.SmartBanner, AdPosition.Bottom);

        // Called when an ad request has successfully loaded.
        bannerView.OnAdLoaded += HandleAdLoaded;
        // Called when an ad request failed to load.
        bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
        // Called when an ad is clicked.
        bannerView.OnAdOpening += HandleAdOpened;
        // Called when the ad is closed.
        bannerView.OnAdClosed += HandleAdClosed;
        // Called when the ad click caused the user to leave the application.
        bannerView.OnAdLeavingApplication += HandleAdLeftApplication;

        // Load a banner ad.
        this.bannerView.LoadAd(createAdRequest());
    }

    public void RequestInterstitial()
    {
        Debug.Log("CARGANDO ADMOB");
        this.showingAdmob = true;

        this.interstitial?.Destroy();
        this.interstitial = new GoogleMobileAds.Api.InterstitialAd(interstitialId);

        // Called when an ad request has successfully loaded.
        this.interstitial.OnAdLoaded += HandleInterstitialLoaded;
        // Called when an ad request failed to load.
        this.interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        // Called when the ad is shown.
        this.interstitial.OnAdOpening += HandleInterstitialOpened;
        // Called when the ad is closed.
        this.interstitial.OnAdClosed += HandleInterstitialClosed;
        // Called when the ad click caused the user to leave the application.
        this.interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;

        this.interstitial.LoadAd(createAdRequest());
    }

    public AdRequest createAdRequest()
    {
        return new AdRequest.Builder()
            .Build();
    }

    public void RequestRewardBasedVideo()
    {
        this.rewardBasedVideo.LoadAd(createAdRequest(), videoId);
    }

    public void ShowInterstitial()
    {
        Debug.Log("MOSTRANDO ADMOB");
        if (this.interstitial.IsLoaded())
        {
            this.interstitial.Show();
            // The flag is cleared only when the AdMob ad was actually shown.
            this.showingAdmob = false;
        }
    }

    public void ShowRewardBasedVideo()
    {
        if (this.rewardBasedVideo.IsLoaded())
        {
            this.rewardBasedVideo.Show();
        }
    }

    #region RewardBasedVideo callback handlers

    public void HandleAdLoaded(object sender, EventArgs args)
    {
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        RequestBannerFacebook();
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
    }

    void HandleAdClosing(object sender, EventArgs args)
    {
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        if (AdController.AdmobFirstBanner)
            RequestBanner();
        else
            RequestBannerFacebook();
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
    }

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        AdController.InterstitialLoaded = true;
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        RequestInterstitialFacebook();
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
    }

    void HandleInterstitialClosing(object sender, EventArgs args)
    {
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        AdController.InterstitialShown = true;
        // An interstitial closed while returning does not count as shown, so it grants no reward.
        if (this.returning == true)
        {
            AdController.InterstitialShown = false;
            this.returning = false; //avoid getting diamond thanks to a bug caused by returning
        }

        if (AdController.AdmobFirstInsterstitial)
            RequestInterstitial();
        else
            RequestInterstitialFacebook();
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLeftApplication event received");
    }


    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoLoaded event received.");
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        RequestRewardBasedVideo();
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoStarted event received");
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        // Only the game scene needs to hear that the video closed; the next video is preloaded in
        // any scene.
        if (SceneManager.GetActiveScene().name.Equals("GameScene"))
        {
            ScoreManager.CloseVideo();
        }

        RequestRewardBasedVideo();
    }

    /// <summary>
    /// The reward depends on the active scene: continue in the game, 60 coins in the store, and
    /// nothing anywhere else.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        if (SceneManager.GetActiveScene().name.Equals("GameScene"))
        {
            ScoreManager.RewardVideo();
        }
        else if (SceneManager.GetActiveScene().name.Equals("StoreScene"))
        {
            CoinsController.AddCoin(60);
        }
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoLeftApplication event received");
    }

    #endregion

    #endregion
}
