// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api), written for this project from its
// callers: no ad network is reached. Each ad prints what it does; an interstitial loads at once,
// and is closed by the player as soon as it is shown. While InterstitialAd.offline is set, a load
// fails on the next frame instead.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";

        public class Builder
        {
            public Builder AddTestDevice(string deviceId) => this;
            public Builder AddKeyword(string keyword) => this;
            public Builder SetBirthday(DateTime birthday) => this;
            public Builder TagForChildDirectedTreatment(bool tag) => this;
            public Builder AddExtra(string key, string value) => this;
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class BannerView
    {
        readonly AdPosition position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.position = position;
        }

        public void LoadAd(AdRequest request) => Debug.Log("Banner ad loaded and shown at the " + position);
        public void Show() => Debug.Log("Banner ad shown at the " + position);
        public void Hide() => Debug.Log("Banner ad hidden");
    }

    public class InterstitialAd
    {
        // Stand-in only: no network, so loads fail.
        public static bool offline;

        bool loaded;
        bool destroyed;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        // Nothing raises it here: no player taps the ad.
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            if (offline)
            {
                Engine.Later(() =>
                {
                    if (!destroyed)
                    {
                        Debug.Log("Interstitial ad failed to load");
                        OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "Network Error" });
                    }
                });
                return;
            }
            loaded = true;
            Debug.Log("Interstitial ad loaded");
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded() => loaded;

        public void Destroy()
        {
            destroyed = true;
            loaded = false;
            Debug.Log("Interstitial ad destroyed");
        }

        public void Show()
        {
            loaded = false;
            Debug.Log("Interstitial ad shown");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            Debug.Log("Interstitial ad closed by the player");
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
