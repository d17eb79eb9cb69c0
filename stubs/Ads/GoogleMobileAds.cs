// Google Mobile Ads stand-in: no ad network is reachable here, so no ad ever loads.
using System;
using UnityEngine;

#pragma warning disable 67 // the events are never raised: nothing loads, nothing closes

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Bottom }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class BannerView
    {
        readonly string adUnitId;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request) {}
        public void Show() { Debug.Log("Banner ad " + adUnitId + ": no ad network here, nothing to show."); }
        public void Hide() {}
    }

    public class InterstitialAd
    {
        readonly string adUnitId;

        // The game's own AdFailedToLoadEventArgs lives in the Game assembly, out of this library's reach.
        public event EventHandler<EventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        // Never raises OnAdFailedToLoad: AdMgr reloads on failure, which would never end.
        public void LoadAd(AdRequest request) {}
        public bool IsLoaded() { return false; }
        public void Show() { Debug.Log("Interstitial ad " + adUnitId + ": no ad network here, nothing to show."); }
        public void Destroy() {}
    }
}
