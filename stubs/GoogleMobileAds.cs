// Stand-in for the GoogleMobileAds.Api plug-in: there is no ad network here. LoadAd makes an ad
// loaded at once; Show on a loaded ad opens it and closes it at once, as if the viewer closed it,
// after which it must be loaded again. A test may set Ad.offline: then every load fails, as with no
// network.
using System;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Bottom }
    public enum Gender { Unknown, Male, Female }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class Reward : EventArgs
    {
        public string Type;
        public double Amount;
    }

    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";

        public class Builder
        {
            readonly AdRequest request = new AdRequest();
            public Builder AddTestDevice(string id) { return this; }
            public Builder AddKeyword(string keyword) { return this; }
            public Builder SetGender(Gender gender) { return this; }
            public Builder SetBirthday(DateTime birthday) { return this; }
            public Builder TagForChildDirectedTreatment(bool tag) { return this; }
            public Builder AddExtra(string key, string value) { return this; }
            public AdRequest Build() { return request; }
        }
    }

    /// <summary>What the banner, the interstitial and the rewarded video share.</summary>
    public class Ad
    {
        public static bool offline;
        bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        protected void Load()
        {
            if (offline)
            {
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "Network Error" });
                return;
            }
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded() { return loaded; }

        public void Destroy() { loaded = false; }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            Watched();
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void Watched() { }
    }

    public class BannerView : Ad
    {
        public BannerView(string adUnitId, AdSize size, AdPosition position) { }
        public void LoadAd(AdRequest request) { Load(); }
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId) { }
        public void LoadAd(AdRequest request) { Load(); }
    }

    public class RewardBasedVideoAd : Ad
    {
        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId) { Load(); }

        protected override void Watched()
        {
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
        }
    }
}
