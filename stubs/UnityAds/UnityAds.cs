// Stand-in for Unity Ads (Com.Unity3d.Ads) on the desktop: every placement is ready (the game
// initializes the service when it starts), and a shown video plays to its end at once.
using System;

namespace Com.Unity3d.Ads
{
    public interface IUnityAdsListener
    {
        void OnUnityAdsError(UnityAds.UnityAdsError error, string message);
        void OnUnityAdsFinish(string placementId, UnityAds.FinishState result);
        void OnUnityAdsReady(string placementId);
        void OnUnityAdsStart(string placementId);
    }

    public static class UnityAds
    {
        public enum UnityAdsError
        {
        }

        public enum FinishState
        {
            Completed,
            Skipped
        }

        public enum PlacementState
        {
            Ready
        }

        static IUnityAdsListener listener;

        public static void Initialize(Android.App.Activity activity, string gameId, IUnityAdsListener adsListener)
        {
            listener = adsListener;
        }

        public static PlacementState GetPlacementState(string placementId)
        {
            return PlacementState.Ready;
        }

        public static void Show(Android.App.Activity activity, string placementId)
        {
            Console.WriteLine("Unity Ads: video shown (" + placementId + ")");
            listener.OnUnityAdsFinish(placementId, FinishState.Completed);
        }
    }
}
