// Stand-in for Unity Ads (Com.Unity3d.Ads) on the desktop: every placement is ready once the
// service is initialized, and a shown video plays to its end at once.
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
            NotInitialized,
            ShowError
        }

        public enum FinishState
        {
            Error,
            Skipped,
            Completed
        }

        public enum PlacementState
        {
            Ready,
            NotAvailable
        }

        // Set by Initialize; null until then.
        static IUnityAdsListener listener;

        public static void Initialize(Android.App.Activity activity, string gameId, IUnityAdsListener adsListener)
        {
            listener = adsListener;
        }

        public static PlacementState GetPlacementState(string placementId)
        {
            return listener != null ? PlacementState.Ready : PlacementState.NotAvailable;
        }

        public static void Show(Android.App.Activity activity, string placementId)
        {
            if (GetPlacementState(placementId) != PlacementState.Ready)
            {
                return;
            }
            Console.WriteLine("Unity Ads: video shown (" + placementId + ")");
            listener.OnUnityAdsStart(placementId);
            listener.OnUnityAdsFinish(placementId, FinishState.Completed);
        }
    }
}
