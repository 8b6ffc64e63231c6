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
		public void OnUnityAdsError(UnityAds.UnityAdsError  p0, string p1)
		{
            
		}

		public void OnUnityAdsFinish(string p0, UnityAds.FinishState p1)//finish
		{
            // Only the "rewardedVideo" placement can grant a reward, and only when it finished as
            // Completed; a skipped or failed rewarded video gets nothing, and either way the video
            // is closed.
            if (p0 == "rewardedVideo")
            {
                if (p1 == UnityAds.FinishState.Completed)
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

		public void OnUnityAdsReady(string p0)
		{
            
		}

		public void OnUnityAdsStart(string p0)
		{
            
		}
    }
    
}
