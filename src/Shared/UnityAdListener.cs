using System;

using Android.Runtime;
using Android.Views;
using Android.Widget;
using Com.Unity3d.Ads;

namespace Shared
{
	//Performing rewarded video ads
    public class UnityAdListener : Java.Lang.Object,IUnityAdsListener
    {
		public void OnUnityAdsError(UnityAds.UnityAdsError  error, string message)
		{
            
		}

		public void OnUnityAdsFinish(string placementId, UnityAds.FinishState result)//finish
		{
            // Only the "rewardedVideo" placement can grant a reward, and only when it finished as
            // Completed; a skipped or failed rewarded video gets nothing, and either way the video
            // is closed.
            if (placementId == "rewardedVideo")
            {
                if (result == UnityAds.FinishState.Completed)
                {
                    //--------------award video-------------
                    ScreenManager._instance.Reward_User("unity");
                    //-------------------------
                }

                ScreenManager._instance.CloseVideo();
            }
            else
            {
                // Any other placement goes straight back to full screen whatever its finish state.
                ScreenManager._instance.Do_full_screen();
            }
		}

		public void OnUnityAdsReady(string placementId)
		{
            
		}

		public void OnUnityAdsStart(string placementId)
		{
            
		}
    }
    
}
