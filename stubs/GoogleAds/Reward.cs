// Stand-in for Google's rewarded video ads (Android.Gms.Ads.Reward) on the desktop: a loaded
// video, when shown, plays to its end at once; its listener hears the reward and the close.
using System;

namespace Android.Gms.Ads.Reward
{
    public interface IRewardItem
    {
    }

    public interface IRewardedVideoAdListener
    {
        void OnRewarded(IRewardItem reward);
        void OnRewardedVideoAdClosed();
        void OnRewardedVideoAdFailedToLoad(int errorCode);
        void OnRewardedVideoAdLeftApplication();
        void OnRewardedVideoAdLoaded();
        void OnRewardedVideoAdOpened();
        void OnRewardedVideoStarted();
    }

    public interface IRewardedVideoAd
    {
        bool IsLoaded { get; }
        IRewardedVideoAdListener RewardedVideoAdListener { get; set; }
        void LoadAd(string adUnitId, AdRequest request);
        void Show();
    }

    class RewardedVideoAd : IRewardedVideoAd
    {
        string unitId;

        public bool IsLoaded { get; private set; }
        public IRewardedVideoAdListener RewardedVideoAdListener { get; set; }

        public void LoadAd(string adUnitId, AdRequest request)
        {
            unitId = adUnitId;
            IsLoaded = true;
        }

        public void Show()
        {
            IsLoaded = false;
            Console.WriteLine("Google ads: rewarded video shown (" + unitId + ")");
            RewardedVideoAdListener.OnRewarded(null);
            RewardedVideoAdListener.OnRewardedVideoAdClosed();
        }
    }
}
