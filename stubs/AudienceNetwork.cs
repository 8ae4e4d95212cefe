// Stand-in for Facebook's Audience Network SDK (AudienceNetwork): no ad network here. A load ends
// on a later frame in the load callback, or in the error one while AdNetwork.NoFill is set; a
// shown ad is printed as a person would see it, and the viewer closes it.
using System;
using UnityEngine;

namespace AudienceNetwork
{
    /// <summary>The stand-in's switch, set by the host: the network has no fill.</summary>
    public static class AdNetwork
    {
        public static bool NoFill;

        internal static void Load(Action loaded, Action<string> failed) =>
            Host.Later(() => { if (NoFill) failed?.Invoke("No fill"); else loaded?.Invoke(); });
    }

    public enum AdSize { BANNER_HEIGHT_50 }

    public class AdView : IDisposable
    {
        public Action<string> adViewDidFailWithError;
        public Action AdViewDidLoad;
        public Action AdViewDidClick;

        public AdView(string placementId, AdSize size) { }

        public void Register(GameObject gameObject) { }

        public void LoadAd() => AdNetwork.Load(() => AdViewDidLoad?.Invoke(), e => adViewDidFailWithError?.Invoke(e));

        public bool Show(double y)
        {
            Console.WriteLine("[Facebook] banner shown at y = " + y);
            return true;
        }

        public void Dispose() { }
    }

    public class InterstitialAd : IDisposable
    {
        private bool loaded;
        public Action<string> InterstitialAdDidFailWithError;
        public Action InterstitialAdDidLoad;
        public Action interstitialAdDidClose;

        public InterstitialAd(string placementId) { }

        public void Register(GameObject gameObject) { }

        public void LoadAd() => AdNetwork.Load(() =>
        {
            loaded = true;
            InterstitialAdDidLoad?.Invoke();
        }, e => InterstitialAdDidFailWithError?.Invoke(e));

        public bool Show()
        {
            if (!loaded) return false;
            loaded = false;
            Console.WriteLine("[Facebook] interstitial shown; the viewer closes it");
            interstitialAdDidClose?.Invoke();
            return true;
        }

        public void Dispose() => loaded = false;
    }
}

namespace AudienceNetwork.Utility
{
    public static class AdUtility
    {
        /// <summary>The screen height in pixels of a common phone.</summary>
        public static double height() => 1920;
    }
}
