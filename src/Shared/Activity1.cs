/*
 * Runs the game as the Android launcher activity. On creation it stores the first instance,
 * prepares the database, sets the game's view as content, starts the game loop and hides the
 * system bars. It also serves as listener for Google Mobile Ads rewarded videos, passing reward
 * and close events to ScreenManager. A pause sets a background flag. On the next resume, if
 * is_review_clicked was set, FeedbackHelper grants the review reward once and the flag is cleared.
 */
using Android.App;
using Android.Content.PM;
using Microsoft.Xna.Framework;
using Shared.Helpers;

namespace Shared
{
    [Activity(
        Label = "Pipe Puzzle",
  
       MainLauncher = true,
       Icon = "@drawable/icon",
       Theme = "@style/Theme.Splash",
       AlwaysRetainTaskState = true,
       LaunchMode = LaunchMode.SingleInstance,
       ScreenOrientation = ScreenOrientation.Portrait,
       ConfigurationChanges = (ConfigChanges.Orientation | ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)
       )]
    public class Activity1 : AndroidGameActivity, Android.Content.IDialogInterfaceOnCancelListener, Android.Gms.Ads.Reward.IRewardedVideoAdListener
    {
        /// <summary>
        /// Only the first OnCreate sets this, so a later activity instance does not replace the
        /// stored one.
        /// </summary>
        internal static Activity1 _instance;

        private bool is_application_background;

        /// <summary>
        /// OnResume acts on this only after OnPause has run, so a resume with no pause before it
        /// never grants the reward.
        /// </summary>
        public static bool is_review_clicked;

   
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            if (Activity1._instance == null)
            {
                Activity1._instance = this;
            }


            this.EnableAnalytic();

            DatabaseHelperClass databaseHelper = new DatabaseHelperClass();
            // The database is prepared before the game object is built and its loop started.
            databaseHelper.CreateDatabase();
            Start start = new Start();
            // The game exposes its Android view through its service container, and that view
            // becomes this activity's content before Run starts the loop.
            this.SetContentView((Android.Views.View)start.Services.GetService(typeof(Android.Views.View)));
            start.Run();
            this.Do_full_screen();
            this.is_application_background = false;
            Activity1.is_review_clicked = false;
        }

        private void EnableAnalytic()
        {
        }

        public void Do_full_screen()
        {
            // Reads the current flags and ORs the four hiding flags into them, so flags already
            // set are kept. ImmersiveSticky lets bars revealed by a swipe hide again by
            // themselves.
            int uiOptions = (int)this.Window.DecorView.SystemUiVisibility;
            uiOptions |= (int)Android.Views.SystemUiFlags.LowProfile;
            uiOptions |= (int)Android.Views.SystemUiFlags.Fullscreen;
            uiOptions |= (int)Android.Views.SystemUiFlags.HideNavigation;
            uiOptions |= (int)Android.Views.SystemUiFlags.ImmersiveSticky;
            this.Window.DecorView.SystemUiVisibility = (Android.Views.StatusBarVisibility)uiOptions;
        }

        public void OnCancel(Android.Content.IDialogInterface dialog)
        {
        }

        public void OnRewarded(Android.Gms.Ads.Reward.IRewardItem reward)
        {
            // CreateAd registers this activity as the rewarded-video listener, so the grant
            // reaches ScreenManager from here with the source tag "google".
            ScreenManager._instance.Reward_User("google");
        }

        public void OnRewardedVideoAdClosed()
        {
            ScreenManager._instance.CloseVideo();
        }

        public void OnRewardedVideoAdFailedToLoad(int errorCode)
        {
        }

        public void OnRewardedVideoAdLeftApplication()
        {
        }

        public void OnRewardedVideoAdLoaded()
        {
        }

        public void OnRewardedVideoAdOpened()
        {
        }

        public void OnRewardedVideoStarted()
        {
        }

        protected override void OnResume()
        {
            // The first resume after OnCreate skips this block, because only OnPause sets the
            // flag.
            if (this.is_application_background)
            {
                if (Activity1.is_review_clicked)
                {
                    // The reward is granted once, and the flag is cleared so later resumes do not
                    // repeat it.
                    FeedbackHelper.Default.ReviewReward();
                    Activity1.is_review_clicked = false;
                }
                this.is_application_background = false;
            }
            base.OnResume();
        }

        protected override void OnPause()
        {
            this.is_application_background = true;
            base.OnPause();
        }

        protected override void OnPostResume()
        {
            base.OnPostResume();
        }
    }
}
