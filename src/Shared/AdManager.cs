/*
 * Manages ads and in-app purchases for the activity. CreateAd must run first. It initialises the
 * Google Mobile Ads SDK and stores the activity. When is_enable_ads is set, it also adds a
 * bottom-centred banner and creates the interstitial. It always obtains the rewarded-video
 * instance and initialises Unity Ads. Later calls load and show ads, often posted to the UI
 * thread, and pick between the Google and Unity networks by level number or by ScreenManager's
 * priority. Purchases go through the billing plugin: granted products add coins through
 * ScreenManager and may turn ads off, which is also written to the database.
 */
using System;
using System.Linq;
using Android.Gms.Ads;
using Android.Graphics;
using Android.Gms.Ads.Reward;
using Android.Widget;
using Android.Content;
using Android.Views;
using Plugin.InAppBilling;
using Plugin.InAppBilling.Abstractions;
using Com.Unity3d.Ads;

namespace Shared
{
    public class AdManager
    {

        string fullScreenID = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
        string BannerID = "YOUR_ADMOB_BANNER_UNIT_ID";
        public string rewarded_videoID = "YOUR_ADMOB_REWARDED_UNIT_ID";
        string appId = "YOUR_ADMOB_APP_ID";
        string unity_id = "YOUR_UNITY_GAME_ID";
        string test_device_id = "YOUR_TEST_DEVICE_ID";
        public String userAgent;
        public InterstitialAd mInterstitialAd;
        private Activity1 activity;
        public LinearLayout layoutBanner;
        public LinearLayout layoutFacebookBanner;
        /// <summary>
        /// ShowInterstitialAd stores the level here so that ShowFullScreenAd, which runs later on
        /// the UI thread and takes no argument, can read it.
        /// </summary>
        private int currentLevel;
        
        public IRewardedVideoAd reward;

        private UnityAdListener listener;

        private AdMobBannerlistener banner_listener;
        
        public enum AdPriority
        {
            Google,Unity
        }

        public static AdPriority adPriority;

        /// <summary>
        /// Controls whether the banner and interstitial are created and used. Rewarded videos and
        /// Unity Ads are set up whatever its value. RemoveAds sets it to false.
        /// </summary>
        internal static bool is_enable_ads;

        public void CreateAd(Activity1 _activity)
        {
            MobileAds.Initialize(_activity);
            this.activity = _activity;

            // When ads are disabled, layoutBanner and mInterstitialAd stay null. LoadInterstitial,
            // ShowInterstitialAd, UpdateAds and RemoveAds check this flag before using them.
            if(is_enable_ads)
            {
                AdView mAdView = new AdView(this.activity);

                mAdView.AdSize = AdSize.Banner;
                mAdView.AdUnitId = this.BannerID;

                mAdView.Visibility = Android.Views.ViewStates.Visible;

                banner_listener = new AdMobBannerlistener();

                mAdView.AdListener = banner_listener;

                
                // Each request in this class is built the same way and registers test_device_id as
                // a test device.
                Android.Gms.Ads.AdRequest adrequest = new Android.Gms.Ads.AdRequest.Builder().AddTestDevice(this.test_device_id).Build();
                mAdView.LoadAd(adrequest);


                this.layoutBanner = new LinearLayout(this.activity);

                this.layoutBanner.SetHorizontalGravity(GravityFlags.Center);
                this.layoutBanner.SetVerticalGravity(GravityFlags.Bottom);
                this.layoutBanner.AddView(mAdView);
                // The layout fills the screen, so bottom gravity with centred horizontal gravity
                // puts the banner at the middle of the lower edge.
                LinearLayout.LayoutParams lp = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent
                                                                             , LinearLayout.LayoutParams.MatchParent);

                   
                // AddContentView lays the banner over the game view set in OnCreate instead of
                // replacing it.
                this.activity.AddContentView(this.layoutBanner, lp);


                this.layoutBanner.Visibility = Android.Views.ViewStates.Visible;



                this.mInterstitialAd = new InterstitialAd(activity);
                // Only the unit id is set here; no interstitial is requested until
                // LoadInterstitial runs.
                this.mInterstitialAd.AdUnitId = this.fullScreenID;       
            }

            
            // The rewarded video and Unity Ads are set up outside the flag check, so rewarded
            // videos can still be shown when is_enable_ads is false.
            this.reward = MobileAds.GetRewardedVideoAdInstance(this.activity);
            
            // Reward and close events therefore arrive at Activity1, which forwards them to
            // ScreenManager.
            this.reward.RewardedVideoAdListener = this.activity;

            this.listener = new UnityAdListener();
            UnityAds.Initialize(this.activity, unity_id, listener);
            


        }

        internal void HideAdsJumbo()
        {
        }

        public void LoadInterstitial()
        {
            if(is_enable_ads)
            this.activity.RunOnUiThread(this.LoadFullScreenAd);
        }

        private void LoadFullScreenAd()
        {
            if (!this.mInterstitialAd.IsLoaded)
            {
                Android.Gms.Ads.AdRequest adrequest = new Android.Gms.Ads.AdRequest.Builder().AddTestDevice(this.test_device_id).Build();
                this.mInterstitialAd.LoadAd(adrequest);
            }
        }

        public bool Is_Interstitial_Loaded()
        {

            return this.mInterstitialAd.IsLoaded;
            
        }

        public void ShowInterstitialAd(int level)
        {

            if(is_enable_ads)
            {
                this.currentLevel = level;
                this.activity.RunOnUiThread(ShowFullScreenAd);
            }
        }

        private void ShowFullScreenAd()
        {
            if (this.mInterstitialAd.IsLoaded)
            {
                // Levels divisible by 9 show a Unity video if its placement is ready. Otherwise
                // levels divisible by 3 show the interstitial. For example, level 9 with Unity not
                // ready falls to the interstitial because 9 % 3 == 0, while level 4 shows nothing.
                if (currentLevel % 9 == 0 && UnityAds.GetPlacementState("video") == UnityAds.PlacementState.Ready)
                {
                    UnityAds.Show(this.activity, "video");
                }
                else if (currentLevel % 3 == 0)
                {
                    this.mInterstitialAd.Show();
                }
            }
            else
            {
                // With no interstitial loaded, Unity covers every third level: level 6 shows a
                // Unity video if it is ready. The interstitial is not requested again here.
                if (currentLevel % 3 == 0 && UnityAds.GetPlacementState("video") == UnityAds.PlacementState.Ready)
                {
                    UnityAds.Show(this.activity, "video");
                }
            }
        }


        public void LoadRewardAd()
        {
            this.activity.RunOnUiThread(LoadVideoAd);
        }

        void LoadVideoAd()
        {
            // Repeated calls request nothing while a video is already loaded.
            if (!this.reward.IsLoaded)
            {
                this.reward.LoadAd(this.rewarded_videoID, new Android.Gms.Ads.AdRequest.Builder().AddTestDevice(this.test_device_id).Build());


            }
        }

        public void ShowRewardedVideo()
        {
            // The priority is read from ScreenManager. The preferred network is tried first, then
            // the other one. If neither has a video ready, ScreenManager.free_coins is set to
            // false.
            if (ScreenManager._instance.adPriority == ScreenManager.AdPriority.Google)
            {
                if (this.reward.IsLoaded)
                {
                    // The Google video is posted to the UI thread, while Unity's Show is called
                    // directly on the calling thread.
                    this.activity.RunOnUiThread(ShowGoogleVideo);
                }
                else if (UnityAds.GetPlacementState("rewardedVideo") == UnityAds.PlacementState.Ready)
                {
                    UnityAds.Show(this.activity, "rewardedVideo");
                }
                else
                {
                    ScreenManager.free_coins = false;
                }
            }
            else
            {
                if (UnityAds.GetPlacementState("rewardedVideo") == UnityAds.PlacementState.Ready)
                {
                    UnityAds.Show(this.activity, "rewardedVideo");
                }
                else if (this.reward.IsLoaded)
                {
                    this.activity.RunOnUiThread(ShowGoogleVideo);
                }
                else
                {
                    ScreenManager.free_coins = false;
                }
            }

        }

        void ShowGoogleVideo()
        {
            this.reward.Show();
        }


        public bool IsRewardLoaded()
        {
            return this.reward.IsLoaded;
        }

        public bool Is_Any_Video_Ad_Available()
        {
            // True when either network has a rewarded video ready, matching the two sources
            // ShowRewardedVideo can fall back between.
            return this.reward.IsLoaded || UnityAds.GetPlacementState("rewardedVideo") == UnityAds.PlacementState.Ready;
        }

        public void UpdateAds(bool isTopadd, bool isBottomAd)
        {
            if(is_enable_ads)
            {
                // The banner is Visible when isBottomAd is true and Invisible otherwise. The ad
                // view stays in place, so it can be shown again without a new request.
                if (isBottomAd)
                {

                    this.layoutBanner.Visibility = ViewStates.Visible;
                    return;

                }
                else
                {
                    this.layoutBanner.Visibility = ViewStates.Invisible;

                }
            }
        }

        /// <summary>
        /// Because the method is async void, callers cannot await it, and every outcome is reported
        /// through a dialog. It checks support, connects, then scans existing purchases. An owned
        /// remove_ads is restored without buying again. Any other owned item with the same id is
        /// consumed first so that Google Play allows buying it again.
        /// </summary>
        public async void PurchaseItemAsync(string productId)
        {
            try
            {
                if (!CrossInAppBilling.IsSupported)
                {
                    ScreenManager._instance.ShowAlertDialog("Error Occured", "Not Available On this Device.");
                    return;
                }

                var connected = await CrossInAppBilling.Current.ConnectAsync();
                if (!connected)
                {
                    ScreenManager._instance.ShowAlertDialog("Error Occured", "Couldn't connect to billing, please check your internet connection and try again.");
                    return;
                }

                if (productId == "remove_ads")
                {
                    var purchases = (await CrossInAppBilling.Current.GetPurchasesAsync(ItemType.InAppPurchase)).ToList();

                    for (int i = 0; i < purchases.Count; i++)
                    {
                        if (purchases[i].ProductId == productId)
                        {
                            this.RemoveAds();
                            ScreenManager._instance.ShowAlertDialog("Already Purchased", "Your purchase has been restored.");
                            return;
                        }
                    }
                }
                else
                {
                    var purchases = (await CrossInAppBilling.Current.GetPurchasesAsync(ItemType.InAppPurchase)).ToList();

                    for (int i = 0; i < purchases.Count; i++)
                    {
                        if (purchases[i].ProductId == productId)
                        {
                            // Consuming the owned copy clears its ownership, so the PurchaseAsync
                            // call below can buy the same id again.
                            var consumedItem = await CrossInAppBilling.Current.ConsumePurchaseAsync(purchases[i].ProductId, purchases[i].PurchaseToken);
                            break;
                        }
                    }
                }

                // A null result is treated as not purchased; the success path grants benefits by
                // productId, not from the returned purchase's fields.
                var purchase = await CrossInAppBilling.Current.PurchaseAsync(productId, ItemType.InAppPurchase, payload: "apppayload");


                if (purchase == null)
                {
                    ScreenManager._instance.ShowAlertDialog("Not Purchased", "Item has not been purchased, please try again.");
                }
                else
                {
                    var identifier = purchase.Id;
                    var token = purchase.PurchaseToken;
                    var state = purchase.State;

                    this.AddPurchasedItems(productId);
                    ScreenManager._instance.ShowAlertDialog("Purchase Successfull.", "Your purchase was successful.All benefits has been added to your account.Thank You");
                }
            }

            catch
            {
                // Any exception from connecting, querying, consuming or buying ends here with one
                // generic message.
                ScreenManager._instance.ShowAlertDialog("Error Occured", "Something bad happened, Your purchase was unsuccessfull.");
            }
            finally
            {
                // This also runs after the early returns above, including when IsSupported was
                // false and no connection was made.
                await CrossInAppBilling.Current.DisconnectAsync();


            }
        }

        public async void PurchaseItemAsync222(string productId)
        {
        }

        public void AddPurchasedItems(string productid)
        {
            // Each known id maps to a coin amount and, for bundles, removal of ads. For example,
            // "2000_coins_remove_ads" adds 2000 coins and then calls RemoveAds. An id matching no
            // case grants nothing.
            switch (productid)
            {
               
                case "250_coins":
                    ScreenManager._instance.UpdateCoins(250);
                    break;
                case "600_coins":
                    ScreenManager._instance.UpdateCoins(600);
                    break;
                case "1000_coins":
                    ScreenManager._instance.UpdateCoins(1000);
                    break;
                case "1500_coins_remove_ads":
                    ScreenManager._instance.UpdateCoins(1500);
                    this.RemoveAds();
                    break;
                case "2000_coins_remove_ads":
                    ScreenManager._instance.UpdateCoins(2000);
                    this.RemoveAds();
                    break;
                case "3000_coins_remove_ads":
                    ScreenManager._instance.UpdateCoins(3000);
                    this.RemoveAds();
                    break;
                case "remove_ads":

                    this.RemoveAds();
                    
                    break;
            }
        }

        private void RemoveAds()
        {
               // The flag guard makes a second call do nothing, for example restoring remove_ads
               // after a bundle. It also keeps the call away from layoutBanner when CreateAd never
               // built it.
               if(is_enable_ads)
                 {
            DatabaseHelperClass dc1 = new DatabaseHelperClass();
                   // The database record written here keeps the change across launches.
                   dc1.UpdateInfo(6, "1");

                   AdManager.is_enable_ads = false;

                   // Removing the views drops the AdView itself, so the banner only comes back if
                   // CreateAd runs again with the flag set.
                   this.layoutBanner.RemoveAllViews();
                   this.layoutBanner.Visibility = ViewStates.Invisible;
                 }
        }
               
    }

    /// <summary>
    /// Each override only calls the base implementation, so banner load, failure and close events
    /// have no effect on the game.
    /// </summary>
    public class AdMobBannerlistener : AdListener
    {
        public override void OnAdLoaded()
        {

            base.OnAdLoaded();
        }

        public override void OnAdFailedToLoad(int errorCode)
        {
            base.OnAdFailedToLoad(errorCode);
        }

        public override void OnAdClosed()
        {
            base.OnAdClosed();
        }
    }
}
