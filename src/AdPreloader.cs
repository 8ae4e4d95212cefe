/*
 * In GameScene, requests a rewarded video from the shared AdsManager on Awake, then on Start loads
 * one banner and one interstitial, each from AdMob or Audience Network as the AdController flags
 * choose.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AdPreloader : MonoBehaviour
{
    public void Awake()
    {
        if (SceneManager.GetActiveScene().name.Equals("GameScene"))
        {
            AdsManager.Instance.RequestRewardBasedVideo();
        }
    }

    public void Start()
    {
        Load();
    }

    public void Load()
    {
        if (!AdController.AdsPreloaded)
        {
            if (AdController.AdmobFirstBanner)
            {
                AdsManager.Instance.RequestBanner();
            }
            else
            {
                AdsManager.Instance.RequestBannerFacebook();
            }

            if (AdController.AdmobFirstInsterstitial)
            {
                AdsManager.Instance.RequestInterstitial();
            }
            else
            {
                AdsManager.Instance.RequestInterstitialFacebook();
            }

            // Setting the static flag makes later Load calls, in this or any other scene, skip
            // every request.
            AdController.AdsPreloaded = true;
        }
    }
}
