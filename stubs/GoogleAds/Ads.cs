// Stand-in for Google's mobile ads (Android.Gms.Ads) on the desktop: no ad service is reached;
// an ad counts as loaded once LoadAd was called for it, and showing it prints one line.
using System;

namespace Android.Gms.Ads
{
    public static class MobileAds
    {
        static Reward.IRewardedVideoAd rewardedVideoAd;

        public static void Initialize(Android.App.Activity context)
        {
            // Nothing to set up on the desktop.
        }

        // One rewarded video ad per program, as on the device.
        public static Reward.IRewardedVideoAd GetRewardedVideoAdInstance(Android.App.Activity context)
        {
            if (rewardedVideoAd == null)
            {
                rewardedVideoAd = new Reward.RewardedVideoAd();
            }
            return rewardedVideoAd;
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string deviceId)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize("banner");

        readonly string name;

        AdSize(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public class AdListener
    {
        public virtual void OnAdLoaded()
        {
        }

        public virtual void OnAdFailedToLoad(int errorCode)
        {
        }

        public virtual void OnAdClosed()
        {
        }
    }

    // A banner: shown once it is loaded and visible.
    public class AdView : Android.Views.View
    {
        bool loaded;
        bool shown;

        public AdView(Android.App.Activity context)
        {
        }

        public AdSize AdSize { get; set; }
        public string AdUnitId { get; set; }
        public AdListener AdListener { get; set; }

        public new Android.Views.ViewStates Visibility
        {
            get { return base.Visibility; }
            set
            {
                base.Visibility = value;
                PrintIfShown();
            }
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            if (AdListener != null)
            {
                AdListener.OnAdLoaded();
            }
            PrintIfShown();
        }

        void PrintIfShown()
        {
            bool nowShown = loaded && Visibility == Android.Views.ViewStates.Visible;
            if (nowShown && !shown)
            {
                Console.WriteLine("Google ads: " + AdSize + " ad shown (" + AdUnitId + ")");
            }
            shown = nowShown;
        }
    }

    public class InterstitialAd
    {
        public InterstitialAd(Android.App.Activity context)
        {
        }

        public string AdUnitId { get; set; }
        public bool IsLoaded { get; private set; }

        public void LoadAd(AdRequest request)
        {
            IsLoaded = true;
        }

        public void Show()
        {
            if (IsLoaded)
            {
                IsLoaded = false;
                Console.WriteLine("Google ads: interstitial ad shown (" + AdUnitId + ")");
            }
        }
    }
}
