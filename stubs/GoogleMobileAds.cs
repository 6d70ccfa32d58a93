// Plain stand-in for the Google Mobile Ads service: no ad is fetched or drawn. An ad loads when it
// is asked to and can be shown once; a shown rewarded ad rewards, then closes. While a test sets
// InterstitialAd.Offline, interstitial loads fail, as with no network.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder { public AdRequest Build() => new AdRequest(); }
    }

    public class Reward : EventArgs { public string Type = "reward"; public double Amount = 1; }
    public class AdFailedToLoadEventArgs : EventArgs { public string Message; }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;
        public static bool Offline;
        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) => loaded = !Offline;
        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Debug.Log("Interstitial ad shown: " + adUnitId);
        }
    }

    public class RewardBasedVideoAd
    {
        bool loaded;
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId) => loaded = true;
        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Debug.Log("Rewarded ad shown");
            OnAdRewarded?.Invoke(this, new Reward());
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
