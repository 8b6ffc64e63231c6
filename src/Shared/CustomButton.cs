/*
 * A sprite-sheet button that plays a short press animation and then runs one numbered action from
 * a single dispatch switch. Click stores the task number and, by default, starts a three-step
 * scale tween whose callback is the OnComplete object. Update, which the owning screen must call
 * every frame, polls that object's Is_Complete flag, clears it and runs TaskExecute. If nothing
 * keeps calling Update, the chosen action never fires. The actions move between screens, change
 * levels, spend or buy coins, toggle sound and music, and show ads or Android dialogs, mostly
 * through static ScreenManager, CastlePage and LevelPage state.
 */
using Flow;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Shared.Helpers;
using System.Diagnostics;
using TweenAccesors;
using TweenEngine;

namespace Shared
{
    // Custom button type used for the screens' button bindings
    public class CustomButton : StaticThing
    {
        /// <summary>
        /// The tweened sprite. Click's tweens target it, and Draw reads its image, source
        /// rectangle, angle, rotation, center and scale.
        /// </summary>
        public TweenTexture2D _button;

        /// <summary>
        /// Rest scale that the press animation pulses around and returns to. SetImage(string,
        /// float) keeps it in step with the sprite.
        /// </summary>
        private float Scale;

        /// <summary>
        /// Handed to the tween sequence as its callback. Its Is_Complete flag is what Update polls
        /// to know when to run the saved task.
        /// </summary>
        private OnComplete complete = new OnComplete();

        /// <summary>
        /// ClickTask value saved by Click and read later by TaskExecute. Values 100 to 107 reach
        /// the default branch and start a coin purchase.
        /// </summary>
        private int task_number;

        /// <summary>
        /// Tint that Draw passes to SpriteBatch. It starts as white, so the texture is drawn in its
        /// own colors.
        /// </summary>
        public Microsoft.Xna.Framework.Color _color;

        /// <summary>
        /// Reads GamesSelectScreen.Instance.sprite_sheet, so that screen must exist and have its
        /// sheet loaded before any button is built. The sprite starts at the origin with a uniform
        /// scale.
        /// </summary>
        public CustomButton(string name, float scale)
        {
            Scale = scale;
            _button = new TweenTexture2D(GamesSelectScreen.Instance.sprite_sheet, Vector2(0, 0), Vector2(scale, scale), 0, Color.White, name);
            _color = Color.White;
        }

        /// <summary>
        /// Same as the other constructor, but the sprite starts at pos.
        /// </summary>
        public CustomButton(string name, float scale, Vector2 pos)
        {
            Scale = scale;
            _button = new TweenTexture2D(GamesSelectScreen.Instance.sprite_sheet, pos, Vector2(scale, scale), 0, Color.White, name);
            _color = Color.White;
        }


        /// <summary>
        /// Kills any running tween on the sprite first, so a quick second click restarts the pulse
        /// instead of stacking on a half-finished scale. Each step takes 0.10 s; with scale 1.0 it
        /// goes to 0.95, then 1.05, then back to 1.0. Passing is_complete true makes the action run
        /// on the next Update without waiting for the tween. Passing both flags false queues the
        /// task but fires nothing until something else sets the flag.
        /// </summary>
        public void Click(int task, bool is_complete = false, bool is_start_tween = true)
        {
            ScreenManager._instance.tweenManager.killTarget(_button);
            task_number = task;
            complete.Is_Complete = is_complete;

            if (is_start_tween)
                Timeline.createSequence()
                    .beginSequence()
                    .push(Tween.to(_button, SpriteAccessor.SCALE, 0.10F).target(Scale - 0.05F, Scale - 0.05F).ease(TweenEquations.easeNone))
                    .push(Tween.to(_button, SpriteAccessor.SCALE, 0.10F).target(Scale + 0.05F, Scale + 0.05F).ease(TweenEquations.easeNone))
                    .push(Tween.to(_button, SpriteAccessor.SCALE, 0.10F).target(Scale, Scale).ease(TweenEquations.easeNone))
                    .start(ScreenManager._instance.tweenManager).start(ScreenManager._instance.tweenManager).setCallback(complete);
        }

        /// <summary>
        /// Returns the sprite's live scale, which differs from the rest Scale while the pulse is
        /// playing.
        /// </summary>
        public Vector2 GetScale()
        {
            return _button.getScale();
        }

        /// <summary>
        /// Clears the flag before running the task, so each completion runs the action exactly once
        /// even if the task causes Update to be called again.
        /// </summary>
        public void Update()
        {
            if (complete.Is_Complete)
            {
                complete.Is_Complete = false;
                TaskExecute();
            }
        }

        /// <summary>
        /// Drops a pending completion, so a queued action will not run on the next Update.
        /// </summary>
        public void Reset()
        {
            complete.Is_Complete = false;
        }

        /// <summary>
        /// Changes only the sprite frame; the scale and the pulse size stay as they were.
        /// </summary>
        public void SetImage(string new_name)
        {
            _button.SetImagename(new_name);
        }

        /// <summary>
        /// Also updates the rest Scale, so later pulses centre on the new size instead of snapping
        /// back to the old one.
        /// </summary>
        public void SetImage(string newName, float scale)
        {
            _button.SetImagename(newName);
            _button.setScale(scale, scale);
            Scale = scale;
        }

        /// <summary>
        /// Draws at the given position rather than the sprite's own position. The drawn rotation is
        /// the sum of the sprite's angle and rotation.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            spriteBatch.Draw(_button._image, position, _button.getSource(), _color, _button.getAngle() + _button.getRotation(), _button.getCenter(), _button.getScale(), SpriteEffects.None, 0.0f);
        }

        // Tasks

        private void TaskExecute()
        {
            ScreenManager screenManager = ScreenManager._instance;
            // Resets the active screen's clicked-button index to -1 before any branch runs,
            // including the branches that switch screens.
            ScreenManager.updateableGameScreen.clicked_button_number = -1;

            switch (task_number)
            {
                case (int)ClickTask.NextLevel:
                    NextButtonClick();
                    break;
                case (int)ClickTask.RestartLevel:
                    // The summary-page flag is cleared before CastlePage is shown again.
                    CastlePage.isGameSummaryPage = false;
                    screenManager.setCurrentScreen(CastlePage.Instance,false);
                    break;

                case (int)ClickTask.Share:
                    screenManager.Share();
                    break;

                case (int)ClickTask.BackKey:
                    ScreenManager._instance.onBackKey();
                    break;

                case (int)ClickTask.PrevClick:
                    // The level is changed before GameReinitilize, which reads
                    // CastlePage.GamePlayLevel when it rebuilds the game.
                    CastlePage.GamePlayLevel--;
                    GameReinitilize();
                    break;

                case (int)ClickTask.ReinitializeGame:
                    GameReinitilize();
                    break;

                case (int)ClickTask.NextClick:
                    CastlePage.GamePlayLevel++;
                    GameReinitilize();
                    break;

                case (int)ClickTask.SkipLevel:
                    // Needs at least 50 coins, and the level must be the highest unlocked one,
                    // LevelPage.actualLevel. For example, with 35 coins the alert title reads
                    // "Need 15 More Coins".
                    if (screenManager.TotalCoins >= 50)
                    {
                        if (LevelPage.actualLevel == CastlePage.GamePlayLevel)
                        {
                            ShowSkipLevelDialog();

                        }
                        else
                        {
                            ScreenManager._instance.ShowAlertDialog("Already Cleared", "You have already completed this level");
                        }
                    }
                    else
                    {
                        screenManager.ShowAlertDialog("Need " + (50 - screenManager.TotalCoins) + " More Coins", "Earn free coins by watching video advertisements.");
                    }
                    break;

                case (int)ClickTask.SetLevelSelect:
                    SetLevelSelect();
                    break;

                case (int)ClickTask.LevelPage:
                    ScreenManager._instance.onBackKey();
                    break;

                case (int)ClickTask.LevelSelect:
                    screenManager.setCurrentScreen(LevelPage.Instance, false);
                    break;

                // BUTTON BINDINGS
                case (int)ClickTask.Settings:
                // Both settings tasks call swapScreen before opening SettingScreen with true as
                // the second argument. Back and GameSettingBackKey further down call swapScreen on
                // its own.
                case (int)ClickTask.SettingsFromSummary:
                    screenManager.swapScreen();
                    screenManager.setCurrentScreen(SettingScreen.Instance, true);
                    break;

                // SETTINGS SCREEN EVENTS
                case (int)ClickTask.Sound:
                    screenManager.SoundUpdate();
                    break;

                case (int)ClickTask.Music:
                    screenManager.MusicUpdate();
                    // Restarts the "bg" track right after the music setting is toggled.
                    AudioManager.PlayMusic("bg", true);
                    break;

                case (int)ClickTask.Back:
                case (int)ClickTask.GameSettingBackKey:
                    screenManager.swapScreen();
                    break;

                case (int)ClickTask.GamePlay:
                    screenManager.setCurrentScreen(LoadingScreen.Instance, false);
                    break;

                // FREE COINS VIDEOS
                case (int)ClickTask.FreeCoins:
                    if (screenManager.Is_Any_Video_Ad_Available())
                    {
                        // The static free-coins flag and a reward of 10 are set before the video
                        // is shown, so they are already in place for whatever code handles the
                        // reward.
                        ScreenManager.free_coins = true;
                        ScreenManager.CoinReward = 10;
                        screenManager.ShowRewardedVideo();
                    }
                    else
                         screenManager.ShowAlertDialog("No Video", "There is no video available right now, please try after some time.");
                    break;


                case (int)ClickTask.RemoveAddsTask:
                    // The remove_ads purchase is only started while ads are enabled.
                    if (AdManager.is_enable_ads)
                        screenManager._ads.PurchaseItemAsync("remove_ads");
                    break;

                case (int)ClickTask.BuyCoinsScreen:
                    screenManager.setCurrentScreen(BuyCoinsScreen.Instance, true);
                    break;

                // Select Game Screen 
                case (int)ClickTask.GameSelect:
                    screenManager.swapScreen();
                    screenManager.setCurrentScreen(GamesSelectScreen.Instance, false);
                    break;

                // Coin purchases
                default:
                    // Task numbers 100 through 107 inclusive start a purchase whose product id is
                    // the button's image name. Any other unmatched number does nothing.
                    if (task_number >= 100 && task_number <= 107)
                        screenManager._ads.PurchaseItemAsync(_button._imageName);
                    break;
            }
        }

        /// <summary>
        /// Level numbers that are multiples of 150 return to CastlePage without advancing; 150 is
        /// the per-package level count seeded in DatabaseHelperClass. Otherwise the level advances
        /// and the game is rebuilt. For example, going from 39 to 40 opens the feedback helper when
        /// settingArray[2] is 0, because 40 % 20 == 0. Going from 150 only changes the screen.
        /// </summary>
        private void NextButtonClick()
        {
            ScreenManager screenManager = ScreenManager._instance;

            if (CastlePage.GamePlayLevel % 150 == 0)
            {
                ScreenManager._instance.setCurrentScreen(CastlePage.Instance, false);
                return;
            }

            screenManager.swapScreen();

            CastlePage.GamePlayLevel++;
            GameReinitilize();

            if (screenManager.settingArray[2] == 0 && CastlePage.GamePlayLevel % 20 == 0)
            {
                FeedbackHelper.Default.Initialise(screenManager, true);
            }
        }

        /// <summary>
        /// Rebuilds gameplay for the current CastlePage.GamePlayLevel, so callers must set the
        /// level first. It flags an interstitial on every third level: level 6 sets the flag, level
        /// 7 leaves it as it was. It always allows the next reward video to load and hides the
        /// jumbo ad.
        /// </summary>
        private void GameReinitilize()
        {
            GamePlay.Instance.ReInitialize();
            if (CastlePage.GamePlayLevel % 3 == 0)
            {
                ScreenManager._instance.requestInterstitial = true;
            }
            ScreenManager._instance.can_load_reward_video = true;
            ScreenManager._instance._ads.HideAdsJumbo();
        }

        /// <summary>
        /// Takes the level chosen on LevelPage and opens GamePlay directly, without calling
        /// ReInitialize. It then applies the same every-third-level interstitial rule and ad
        /// settings as GameReinitilize.
        /// </summary>
        private void SetLevelSelect()
        {
            ScreenManager screenManager = ScreenManager._instance;

            CastlePage.GamePlayLevel = LevelPage.Instance.calculateLevel;
            screenManager.setCurrentScreen(GamePlay.Instance, false);

            if (CastlePage.GamePlayLevel % 3 == 0)
            {
                screenManager.requestInterstitial = true;
            }

            screenManager.can_load_reward_video = true;
            ScreenManager._instance._ads.HideAdsJumbo();
        }

        #region "SKIP LEVEL"
        /// <summary>
        /// Builds the dialog on the calling thread but shows it through RunOnUiThread. It cannot be
        /// dismissed by cancelling, so one of the two buttons must be pressed, and both restore
        /// full screen. Only the positive button spends coins, through Do_Skip_Level.
        /// </summary>
        private void ShowSkipLevelDialog()
        {
            Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(Activity1._instance);
            alert.SetTitle("SKIP LEVEL");
            alert.SetMessage("Do you really want to Skip this level ?" + "\n\nTotal Coins: " + ScreenManager._instance.TotalCoins + "");

            alert.SetPositiveButton("Use 50 Coins", (senderAlert, args) =>
            {
                Do_Skip_Level();
                ScreenManager._instance.Do_full_screen();
            });

            alert.SetNegativeButton("No, Try Again", (senderAlert, args) =>
            {
                ScreenManager._instance.Do_full_screen();
            });

            alert.SetCancelable(false);
            alert.SetOnCancelListener(Activity1._instance);
            Activity1._instance.RunOnUiThread(delegate
            {
                alert.Show();
            });
        }

        /// <summary>
        /// Checks again that this is the highest unlocked level. If so, it takes 50 coins, records
        /// the level with the flow-pair count as its moves and 3 stars, opens one more level in the
        /// selected package, advances actualLevel and saves the main level. NextButtonClick runs
        /// whether or not the check passed.
        /// </summary>
        private void Do_Skip_Level()
        {
            if (LevelPage.actualLevel == CastlePage.GamePlayLevel)
            {
                ScreenManager._instance.UpdateCoins(-50);
                LevelPage.Instance.UpdateMoves(CastlePage.GamePlayLevel, GamePlay.Instance._list_of_flow_pairs.Count, 3);
                CastlePage.Instance.packages[LevelPage.Instance.selectedCastle].opened_levels++;

                LevelPage.actualLevel++;
                CastlePage.UpdateMainLevel(CastlePage.Instance.packages[LevelPage.Instance.selectedCastle].data_base_id);
                GamesSelectScreen.Instance.UpdateLevel(3);
            }

            NextButtonClick();
        }

        #endregion

    }
}
