// Stand-in for Google's mobile ads (Android.Gms.Ads) on the desktop: no ad service is reached;
// an ad counts as loaded once LoadAd was called for it, and showing it prints one line.
using System;

namespace Android.Gms.Ads
{
    public static class MobileAds
    {
        public static void Initialize(Android.App.Activity context)
        {
            // Nothing to set up on the desktop.
        }

        // The game asks for it once, when it sets up its ads.
        public static Reward.IRewardedVideoAd GetRewardedVideoAdInstance(Android.App.Activity context)
        {
            return new Reward.RewardedVideoAd();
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

    // A banner: shown while it is loaded and shown on the window; each change prints one line.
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

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            ShownMayHaveChanged();
        }

        internal override void ShownMayHaveChanged()
        {
            bool nowShown = loaded && IsShown;
            if (nowShown != shown)
            {
                Console.WriteLine("Google ads: " + AdSize + (nowShown ? " shown (" : " hidden (") + AdUnitId + ")");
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
            IsLoaded = false;
            Console.WriteLine("Google ads: interstitial ad shown (" + AdUnitId + ")");
        }
    }
}
