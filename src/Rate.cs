/*
 * Handles the two buttons of a rating prompt. One records that the game was rated and opens the
 * store page, the other shows an interstitial ad, and both then hide the prompt.
 */
using UnityEngine;

public class Rate : MonoBehaviour {

    public void callURL()
    {
        PlayerPrefsData.SaveRated();
        Application.OpenURL("market://details?id=com.fenrerex.dunkshots");
        gameObject.SetActive(false);
    }

    public void no()
    {
        if (AdController.AdmobFirstInsterstitial)
        {
            AdsManager.Instance.ShowInterstitial();
        }
        else
        {
            AdsManager.Instance.ShowInterstitialFacebook();
        }

        gameObject.SetActive(false);
    }
}
