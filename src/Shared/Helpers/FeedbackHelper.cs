/*
 * Shows a store-rating dialog on certain launches and records whether the player has rated the
 * game. Initialise fills the shared wordsList, then either counts this launch through LoadState or
 * forces the second prompt. At launch counts 10, 20, 30, 40 and 50 of an unrated game, it builds
 * and shows an Android alert. The rate button calls Review, which persists the reviewed flag and
 * opens the store page; ReviewReward separately unlocks every closed package. The single instance
 * is reached through Default.
 */
using android = Android;
using Java.Lang;
using Java.Interop;
using System.Collections.Generic;
using System;

namespace Shared.Helpers
{
    public class FeedbackHelper
    {
        const string LAUNCH_COUNT = "LAUNCH_COUNT";
        const string REVIEWED = "REVIEWED";

        /// <summary>
        /// Launch counts that trigger a prompt. The test is for equality, so launches between these
        /// counts and after 50 show nothing.
        /// </summary>
        const int FIRST_COUNT = 10;
        const int SECOND_COUNT = 20;
        const int THIRD_COUNT = 30;
        const int FOURTH_COUNT = 40;
        const int FIFTH_COUNT = 50;

        private int _launchCount;
        private bool _reviewed;

        /// <summary>
        /// Changed only when LoadState hits a threshold or Initialise forces SecondReview. It is
        /// not cleared between calls, so it keeps its last value when no threshold is hit.
        /// </summary>
        private FeedbackState _state;
        public FeedbackState State
        {
            get { return _state; }
            set { _state = value; }
        }

        public string Message { get; set; }
        private string Title { get; set; }
        private string YesText { get; set; }
        private string NoText { get; set; }

        /// <summary>
        /// Private, so Default is the only instance.
        /// </summary>
        private FeedbackHelper()
        {

        }
        //-------------------------------first rating

        private void LoadState()
        {
            try
            {
               
                // settingArray[3] holds the stored launch count, and settingArray[2] is nonzero
                // once the game is rated. A rated game neither counts launches nor prompts, and
                // any exception here is swallowed.
                _launchCount = ScreenManager._instance.settingArray[3];
                if (ScreenManager._instance.settingArray[2]==0)
                    _reviewed = false;
                else
                    _reviewed = true;
                if (!_reviewed)
                {
                    _launchCount++;
                    // For example, a stored 9 becomes 10 and selects FirstReview.
                    if (_launchCount == FIRST_COUNT)
                        _state = FeedbackState.FirstReview;
                    else if (_launchCount == SECOND_COUNT)
                        _state = FeedbackState.SecondReview;
                    else if (_launchCount == THIRD_COUNT)
                        _state = FeedbackState.ThirdReview;
                    else if (_launchCount == FOURTH_COUNT)
                        _state = FeedbackState.FourthReview;
                    else if (_launchCount == FIFTH_COUNT)
                        _state = FeedbackState.FIFTHReview;
                    // The count is written back to FieldEnum.Launch while read from
                    // settingArray[3]; keep these paired if either side changes.
                    StoreState();
                }
            }
            catch (System.Exception ex)
            {
            }

        }

        private void StoreState()
        {
            try
            {
                // Persists only the launch count; any failure is ignored.
                ScreenManager._instance.UpdateInfo((int)FieldEnum.Launch, _launchCount.ToString());
            }
            catch (System.Exception ex)
            {

            }


        }

        public void Reviewed()
        {
            // Sets the in-memory flag and persists FieldEnum.Review as "1", so later launches stop
            // counting.
            ScreenManager._instance.settingArray[2] = 1;
            _reviewed = true;
            try
            {
                ScreenManager._instance.UpdateInfo((int)FieldEnum.Review, "1");
            }              
            catch { }
        }


        public void Initialise(ScreenManager screenManager,bool isGame=false)
        {
            // wordsList is static and is cleared first, so repeated calls do not add duplicates.
            // Index 0 is the title, 1 and 2 are messages, and 3 and 4 are button labels.
            wordsList.Clear();
            wordsList.Add("Rate Pipe Puzzle and Unlock all packages for free!");
            wordsList.Add("We'd love you to rate our game.Showing us some love on the store helps us to continue to work on the game and make things even better!");
            wordsList.Add("You look to be getting a lot of use out of our game! Please give us 5 rating to show your appreciation.");
            wordsList.Add("rate now");
            wordsList.Add("may be later");

           
            // isGame skips the launch count and always prompts with the second text.
            if (!isGame)
                LoadState();
            else
                _state = FeedbackState.SecondReview;
            // The first, third and fifth prompts use message 1; the second and fourth use message
            // 2.
            if (State == FeedbackState.FirstReview)
            {
                Title = wordsList[0];
                Message = wordsList[1];
                YesText = wordsList[3];
                NoText = wordsList[4];
                ShowMessage();
            }
            else if (State == FeedbackState.SecondReview)
            {
                Title = wordsList[0];
                Message = wordsList[2];
                YesText = wordsList[3];
                NoText = wordsList[4];
                ShowMessage();
            }
            else if (State == FeedbackState.ThirdReview)
            {
                Title = wordsList[0];
                Message = wordsList[1];
                YesText = wordsList[3];
                NoText = wordsList[4];
                ShowMessage();
            }
            else if (State == FeedbackState.FourthReview)
            {
                Title = wordsList[0];
                Message = wordsList[2];
                YesText = wordsList[3];
                NoText = wordsList[4];
                ShowMessage();
            }
            else if (State == FeedbackState.FIFTHReview)
            {
                Title = wordsList[0];
                Message = wordsList[1];
                YesText = wordsList[3];
                NoText = wordsList[4];
                ShowMessage();
            }
           
        }

        private void ShowMessage()
        {

            // Both buttons restore full screen, and only the positive one also calls Review.
            // SetCancelable(false) stops the dialog from being dismissed without a button, and
            // Show runs on the activity's UI thread.
            android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(Activity1._instance);
           
            alert.SetTitle(Title);
            alert.SetMessage(Message);
            alert.SetPositiveButton(YesText, (senderAlert, args) =>
            {
                Review();
                ScreenManager._instance.Do_full_screen();
            });

            alert.SetNegativeButton(NoText, (senderAlert, args) =>
            {
                ScreenManager._instance.Do_full_screen();
            });
            alert.SetCancelable(false);
            alert.SetOnCancelListener((android.Content.IDialogInterfaceOnCancelListener)ScreenManager._instance._activiy);
            ((android.App.Activity)(ScreenManager._instance._activiy)).RunOnUiThread(() => { alert.Show(); });

        }

        public void ReviewReward()
        {
            try
            {
                DatabaseHelperClass db = new DatabaseHelperClass();
                // Opens each closed package at level 1 and saves the unlock. An exception stops
                // the loop silently, keeping any packages already opened, and skips the alert.
                for (int i = 0; i < CastlePage.Instance.packages.Count; i++)
                {
                    if (CastlePage.Instance.packages[i].is_open==false)
                    {
                        CastlePage.Instance.packages[i].is_open = true;
                        CastlePage.Instance.packages[i].opened_levels = 1;
                        db.UnlockPackage(CastlePage.Instance.packages[i].package_name);
                    }
                }
                ScreenManager._instance.ShowAlertDialog("Review Reward", "All Packages has been unlocked.");
            }
            catch
            {
            }
        }

        public void Review(bool is_rate_button_clicked=false)
        {
			// The game is marked reviewed before the store is opened. is_review_clicked is set to
			// the opposite of the argument, so the dialog path, which passes nothing, sets it
			// true.
			Reviewed();
            //---------reward-------//
			Activity1.is_review_clicked = !is_rate_button_clicked;
            
			//---------------------//
			android.Net.Uri uri = android.Net.Uri.Parse("market://details?id=" + Activity1._instance.ApplicationContext.PackageName);
			android.Content.Intent intent = new android.Content.Intent(android.Content.Intent.ActionView, uri);
            // The store page opens only if some activity can handle the market URI; otherwise
            // nothing visible happens.
            if (Activity1._instance.PackageManager.QueryIntentActivities(intent, 0).Count > 0)
            {
                Activity1._instance.StartActivity(intent);
            }

        }
        public static readonly FeedbackHelper Default =
                new FeedbackHelper();
		public static List<string> wordsList = new List<string>();
    }
}
