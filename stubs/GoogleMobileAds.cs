// Stand-in for the AdMob SDK (GoogleMobileAds.Api): no ad network here. A load ends on a later
// frame in the loaded event, or in the failed one while AdNetwork.NoFill is set; a shown ad is
// printed as a person would see it, and the viewer closes it.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>The stand-in's switches, set by the host: the network has no fill; the viewer closes the rewarded video early.</summary>
    public static class AdNetwork
    {
        public static bool NoFill;
        public static bool ViewerClosesEarly;

        internal static void Load(Action loaded, Action<AdFailedToLoadEventArgs> failed)
        {
            Host.Later(() =>
            {
                if (NoFill) failed(new AdFailedToLoadEventArgs { Message = "No fill" });
                else loaded();
            });
        }

        internal static void Reset()
        {
            NoFill = ViewerClosesEarly = false;
            RewardBasedVideoAd.Instance = new RewardBasedVideoAd();
        }
    }

    public enum AdPosition { Bottom }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class BannerView
    {
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        public void LoadAd(AdRequest request) => AdNetwork.Load(() =>
        {
            Console.WriteLine("[AdMob] banner shown at the bottom");
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }, e => OnAdFailedToLoad?.Invoke(this, e));

        public void Destroy() { }
    }

    /// <summary>What the full-screen formats share: a load that ends on a later frame, and the loaded state.</summary>
    public abstract class FullScreenAd
    {
        private bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public bool IsLoaded() => loaded;

        protected void Load() => AdNetwork.Load(() =>
        {
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }, e => OnAdFailedToLoad?.Invoke(this, e));

        /// <summary>Takes the loaded ad to show it; false when none is loaded.</summary>
        protected bool Take()
        {
            bool was = loaded;
            loaded = false;
            return was;
        }
    }

    public class InterstitialAd : FullScreenAd
    {
        public event EventHandler<EventArgs> OnAdOpening, OnAdClosed, OnAdLeavingApplication;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) => Load();

        /// <summary>Releases the ad: a loaded one can no longer be shown.</summary>
        public void Destroy() => Take();

        public void Show()
        {
            if (!Take()) return;
            Console.WriteLine("[AdMob] interstitial shown; the viewer closes it");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class RewardBasedVideoAd : FullScreenAd
    {
        public static RewardBasedVideoAd Instance { get; internal set; } = new RewardBasedVideoAd();
        public event EventHandler<EventArgs> OnAdOpening, OnAdStarted, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId) => Load();

        public void Show()
        {
            if (!Take()) return;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            if (AdNetwork.ViewerClosesEarly)
            {
                Console.WriteLine("[AdMob] rewarded video shown; the viewer closes it early");
            }
            else
            {
                Console.WriteLine("[AdMob] rewarded video shown and watched to the end");
                OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
            }
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
