/*
 * Shows a vertically scrolling list of level packages, each drawn either open (description and
 * level progress) or locked (price, coin icon and lock), under a header with a back button and the
 * player's coin total. Update first eases the scroll offset back inside its limits and then drains
 * the touch gestures. A drag moves the list, and a tap on the back button or an open package
 * starts the shared press animation toward another page. A tap on a locked package opens an
 * Android dialog that can spend coins to unlock it. Draw and the tap test both place rows with the
 * same 125-pixel pitch and scroll offset, so they must change together.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using MonoGame.Extended.BitmapFonts;

namespace Shared
{
    /// <summary>
    /// Reached through the lazily created Instance; the public constructor still allows separate
    /// instances.
    /// </summary>
    class CastlePage : GameScreen
    {
        #region Game Attributes

        /// <summary>
        /// Vertical scroll offset added to every row's y. Dragging keeps it within [down_boundary -
        /// 60, 100], and Update then eases it back into [down_boundary, 50].
        /// </summary>
        private float gesture_y;
        /// <summary>
        /// Lowest allowed scroll offset, recomputed from packages.Count in ReInitialize.
        /// </summary>
        private float down_boundary;
        #endregion

        #region Game Instance

        private static CastlePage _instance;
        internal static int GamePlayLevel;
        internal static Boolean isGameSummaryPage;

        /// <summary>
        /// Creates the page on first read and returns the same object afterwards.
        /// </summary>
        public static CastlePage Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new CastlePage();
                }
                return _instance;
            }
        }
        #endregion

        #region Game Resources

        /// <summary>
        /// Row order here is the index used by image_index, package_description,
        /// package_description_color and LevelPage.Instance.selectedCastle.
        /// </summary>
        public List<PackageInfo> packages = new List<PackageInfo>();
        /// <summary>
        /// Maps a row to its castle_button_N sprite, two rows per image: rows 0 and 1 use
        /// castle_button_1, rows 6 and 7 use castle_button_4.
        /// </summary>
        int[] image_index = new int[] { 1, 1, 2, 2, 3, 3, 4, 4 };
        string[] package_description = new string[] { "Size 5 to 9 free levels", "All Size 5 Basic Levels", "All Size 6 Basic Levels", "All Size 7 Basic Levels", "All Size 8 Basic Levels", "All Size 9 Basic Levels", "Size 6 to 10 free levels" };
        /// <summary>
        /// Tint for the description or price line of each row, indexed by row.
        /// </summary>
        Color[] package_description_color = new Color[] { new Color(144, 174, 194, 255), new Color(144, 174, 194), new Color(178, 184, 158), new Color(178, 184, 158), new Color(220, 186, 150), new Color(220, 186, 150), new Color(158, 154, 191), new Color(158, 154, 191) };

        /// <summary>
        /// Filled by LoadImages; buttons is a sheet drawn through source rectangles from
        /// ScreenManager._sprites.
        /// </summary>
        public Texture2D _back, _top, _bottom, buttons;
        /// <summary>
        /// Centre of the back button; the coin counter is also placed relative to its Y.
        /// </summary>
        Vector2 back_button_position;

        #endregion

        #region Initialization Area

        public CastlePage()
        {
            // Flags for the base screen: only the bottom ad. Tap and FreeDrag are the two gestures
            // Update handles.
            isBottomAddAvailable = true;
            isTopAddAvailable = false;
            isServerAddAvailable = false;
            myGestureType = GestureType.Tap | GestureType.FreeDrag;
        }

        public override void Initialize()
        {
            back_button_position = Vector2(45, 77);
            // One shared button object plays the press animation for whichever row or back button
            // was tapped last.
            clicked_button = new CustomButton("", 0);
            base.Initialize();
        }

        /// <summary>
        /// Resets scroll to 40, recomputes the bound, clears the pressed button and hides the jumbo
        /// ad, so packages must already be filled.
        /// </summary>
        public override void ReInitialize()
        {
            gesture_y = 40;
            // With 8 packages: -(8 - 5) * 125 - 80 = -455, so the last rows can be scrolled up
            // into view.
            down_boundary = -(packages.Count - 5) * 125 - 80;
            // -1 matches no row index and not the back-button marker 900, so nothing is drawn
            // pressed.
            clicked_button_number = -1;
            screenManager._ads.HideAdsJumbo();
            base.ReInitialize();
        }

        #endregion

        #region Update and Draw

        public override void Update(GameTime gameTime)
        {
            // Springs back 5 pixels per frame after overscrolling: from -470 with a bound of -455
            // it goes -465, -460, then snaps to -455.
            if (gesture_y < down_boundary)
            {
                if (gesture_y + 5 < down_boundary)
                {
                    gesture_y += 5;
                }
                else
                {
                    gesture_y = down_boundary;
                }
            }
            // Same spring at the top limit of 50.
            if (gesture_y > 50)
            {
                if (gesture_y - 5 > 50)
                {
                    gesture_y -= 5;
                }
                else
                {
                    gesture_y = 50;
                }
            }


            // Reads every queued gesture this frame unless a break below stops the loop early.
            while (TouchPanel.IsGestureAvailable)
            {
                gesture = TouchPanel.ReadGesture();

                if (gesture.GestureType == GestureType.Tap)
                {
                    // Back-button hit area is 80 by 80, with its top-left corner at (10, 62).
                    if (screenManager.checkPoints(Rectangle(10, (int)back_button_position.Y - 15, 80, 80)))
                    {
                        screenManager.Click();

                        // 900 marks the back button as pressed so Draw scales it with the
                        // animation.
                        clicked_button_number = 900;
                        clicked_button.SetImage("back_button", 0.707f);
                        clicked_button.Click((int)ClickTask.LevelPage, false, true);
                        // Leaves the gesture loop; any remaining gestures stay queued for the next
                        // frame.
                        break;
                    }
                    else
                    {
                        for (int i = 0; i < packages.Count; i++)
                        {
                            // Row hit box is 380 by 113, centred horizontally, with its top at 120
                            // + i * 125 + gesture_y. With gesture_y 40, row 2 spans y 410 to 523;
                            // the 12-pixel gaps between rows take no taps.
                            if (screenManager.checkPoints(Rectangle((Device_Width - 380) / 2, 120 + i * 125 + (int)gesture_y, 380, 113)))
                            {
                                if (packages[i].is_open)
                                {
                                    screenManager.Click();
                                    clicked_button_number = i;
                                    clicked_button.SetImage("castle_button", 1f);
                                    clicked_button.Click((int)ClickTask.LevelSelect, false, true);
                                    // Tells the level page which package to open.
                                    LevelPage.Instance.selectedCastle = i;
                                }
                                else
                                {
                                    // Stored before the dialog opens because YesClick reads the
                                    // selected package from here when Unlock Now is pressed.
                                    LevelPage.Instance.selectedCastle = i;
                                    // The message names the package one row above as the one to
                                    // complete, and this row's price.
                                    ShowMessage(screenManager, packages[i - 1].package_name, packages[i].price + "");

                                }
                                // Ends only the row search; the gesture loop keeps reading.
                                break;
                            }
                        }
                    }
                }
                else if (gesture.GestureType == GestureType.FreeDrag)
                {
                    // Dragging follows the finger, and these clamps allow a little overscroll that
                    // the spring at the top of Update pulls back.
                    gesture_y += gesture.Delta.Y;

                    if (gesture_y > 100)
                    {
                        gesture_y = 100;
                    }
                    if (gesture_y < down_boundary - 60)
                    {
                        gesture_y = down_boundary - 60;
                    }
                }
            }

            // Advances the press animation whose scale Draw reads through GetScale.
            clicked_button.Update();

            base.Update(gameTime);
        }

        internal void LoadImages()
        {
            _back = this.LoadAsset<Texture2D>("level_back");
            _top = LoadAsset<Texture2D>("game_top");
            _bottom = LoadAsset<Texture2D>("game_bottom");
            buttons = LoadAsset<Texture2D>("all_images");

            // Advances the shared loading progress by 100 in single steps.
            for (int i = 0; i < 100; i++) LoadingScreen.progress_value++;
        }

        /// <summary>
        /// Order matters: the rows are drawn before the top and bottom bars, so the bars cover rows
        /// scrolled past the edges. The header, back button and coins come last.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            spriteBatch.Draw(_back, Vector2((Device_Width - _back.Width) / 2, (Device_Height - _back.Height) / 2), Color.White);

            float scroll_y = gesture_y;

            Texture2D sprite_sheet = GamesSelectScreen.Instance.sprite_sheet;

            for (int i = 0; i < packages.Count; i++)
            {

                if (packages[i].is_open == false)
                {
                    // (Device_Width - 380) / 2 + 190 is the screen centre, and + 56 is about half
                    // the 113-pixel row height, because the sprite is drawn around its centre.
                    spriteBatch.Draw(buttons, Vector2((Device_Width - 380) / 2 + 190, 120 + i * 125 + scroll_y + 56), ScreenManager._sprites["castle_button_" + image_index[i]]._source, Color.White, 0f, ScreenManager._sprites["castle_button_" + image_index[i]].center, 1, SpriteEffects.None, 0);
                    Rectangle rec = ScreenManager._sprites["castle_button_" + image_index[i]]._source;
                    // Redraws a 155 by 34 region taken from inside the same button sprite, 36 and
                    // 18 pixels into its source, shifted 203 right and 18.5 down.
                    spriteBatch.Draw(buttons, Vector2((Device_Width - 380) / 2 + 190 + 203, 138.5f + i * 125 + scroll_y + 56), Rectangle(rec.X + 36, rec.Y + 18, 155, 34), Color.White, 0f, ScreenManager._sprites["castle_button_" + image_index[i]].center, 1, SpriteEffects.None, 0);
                    spriteBatch.Draw(buttons, Vector2((Device_Width - 380) / 2 + 190 + 142, 92 + i * 125 + scroll_y + 56), ScreenManager._sprites["lock_castle"]._source, Color.White, 0f, ScreenManager._sprites["lock_castle"].center, 1, SpriteEffects.None, 0);

                    // Each name is drawn twice: a faint black copy shifted 1 left and 1 down, then
                    // the white text.
                    spriteBatch.DrawString(ArialFont, packages[i].package_name, Vector2((Device_Width - 380) / 2 + 114, 120 + i * 125 + 35 + scroll_y), Color.Black * 0.35f, 0, Vector2(ArialFont.MeasureString(packages[i].package_name).X / 2, ArialFont.MeasureString(packages[i].package_name).Y / 2), 0.6f, SpriteEffects.None, 0);
                    spriteBatch.DrawString(ArialFont, packages[i].package_name, Vector2((Device_Width - 380) / 2 + 115, 120 + i * 125 + 34 + scroll_y), Color.White, 0, Vector2(ArialFont.MeasureString(packages[i].package_name).X / 2, ArialFont.MeasureString(packages[i].package_name).Y / 2), 0.6f, SpriteEffects.None, 0);

                    spriteBatch.DrawString(gameFont, "Unlock for " + packages[i].price, Vector2(Device_Width / 2 - 10, 202 + i * 125 + scroll_y), package_description_color[i], 0, Vector2(gameFont.MeasureString("Package Locked").X / 2, gameFont.MeasureString("Package Locked").Y / 2), 0.35f, SpriteEffects.None, 0);

                    // Small coin icon next to the price, 75 pixels right of the row centre at 0.2
                    // scale.
                    spriteBatch.Draw(screenManager.coin, Vector2((Device_Width - 380) / 2 + 190 + 75, 145 + i * 125 + scroll_y + 56), null, Color.White, 0, Vector2(screenManager.coin.Width / 2, screenManager.coin.Height / 2), 0.2f, SpriteEffects.None, 0);
                }
                else
                {
                    // The pressed row draws its sprite and all its text at the animation's scale;
                    // the other open rows use fixed scales.
                    if (i == clicked_button_number)
                    {
                        spriteBatch.Draw(buttons, Vector2((Device_Width - 380) / 2 + 190, 120 + i * 125 + scroll_y + 56), ScreenManager._sprites["castle_button_" + image_index[i]]._source, Color.White, 0f, ScreenManager._sprites["castle_button_" + image_index[i]].center, clicked_button.GetScale(), SpriteEffects.None, 0);

                        spriteBatch.DrawString(ArialFont, packages[i].package_name, Vector2((Device_Width - 380) / 2 + 114, 120 + i * 125 + 35 + scroll_y), Color.Black * 0.35f, 0, Vector2(ArialFont.MeasureString(packages[i].package_name).X / 2, ArialFont.MeasureString(packages[i].package_name).Y / 2), 0.6f * clicked_button.GetScale(), SpriteEffects.None, 0);
                        spriteBatch.DrawString(ArialFont, packages[i].package_name, Vector2((Device_Width - 380) / 2 + 115, 120 + i * 125 + 34 + scroll_y), Color.White, 0, Vector2(ArialFont.MeasureString(packages[i].package_name).X / 2, ArialFont.MeasureString(packages[i].package_name).Y / 2), 0.6f * clicked_button.GetScale(), SpriteEffects.None, 0);

                        spriteBatch.DrawString(gameFont, package_description[i], Vector2((Device_Width - 0.35f * gameFont.MeasureString(package_description[i]).X) / 2 + 108, 202 + i * 125 + scroll_y), package_description_color[i], 0, Vector2(gameFont.MeasureString(package_description[i]).X / 2, gameFont.MeasureString(package_description[i]).Y / 2), 0.35f * clicked_button.GetScale(), SpriteEffects.None, 0);

                        // Shows opened_levels minus one over the total, e.g. opened_levels 13 and
                        // total_levels 100 gives "12/100".
                        string progress_text = (packages[i].opened_levels - 1) + "/" + packages[i].total_levels;
                        spriteBatch.DrawString(gameFont, progress_text, Vector2((Device_Width - 380) / 2 + 190 + 110, 120 + i * 125 + scroll_y + 38), Color.White, 0, Vector2(gameFont.MeasureString(progress_text).X / 2, gameFont.MeasureString(progress_text).Y / 2), 0.35f * clicked_button.GetScale(), SpriteEffects.None, 0);

                    }
                    else
                    {
                        spriteBatch.Draw(buttons, Vector2((Device_Width - 380) / 2 + 190, 120 + i * 125 + scroll_y + 56), ScreenManager._sprites["castle_button_" + image_index[i]]._source, Color.White, 0f, ScreenManager._sprites["castle_button_" + image_index[i]].center, 1, SpriteEffects.None, 0);

                        spriteBatch.DrawString(ArialFont, packages[i].package_name, Vector2((Device_Width - 380) / 2 + 114, 120 + i * 125 + 35 + scroll_y), Color.Black * 0.35f, 0, Vector2(ArialFont.MeasureString(packages[i].package_name).X / 2, ArialFont.MeasureString(packages[i].package_name).Y / 2), 0.6f, SpriteEffects.None, 0);
                        spriteBatch.DrawString(ArialFont, packages[i].package_name, Vector2((Device_Width - 380) / 2 + 115, 120 + i * 125 + 34 + scroll_y), Color.White, 0, Vector2(ArialFont.MeasureString(packages[i].package_name).X / 2, ArialFont.MeasureString(packages[i].package_name).Y / 2), 0.6f, SpriteEffects.None, 0);

                        spriteBatch.DrawString(gameFont, package_description[i], Vector2((Device_Width - 0.35f * gameFont.MeasureString(package_description[i]).X) / 2 + 108, 202 + i * 125 + scroll_y), package_description_color[i], 0, Vector2(gameFont.MeasureString(package_description[i]).X / 2, gameFont.MeasureString(package_description[i]).Y / 2), 0.35f, SpriteEffects.None, 0);

                        string progress_text = (packages[i].opened_levels - 1) + "/" + packages[i].total_levels;
                        spriteBatch.DrawString(gameFont, progress_text, Vector2((Device_Width - 380) / 2 + 190 + 110, 120 + i * 125 + scroll_y + 38), Color.White, 0, Vector2(gameFont.MeasureString(progress_text).X / 2, gameFont.MeasureString(progress_text).Y / 2), 0.35f, SpriteEffects.None, 0);
                    }
                }
            }

            // The top bar starts 50 above the screen and the bottom bar extends 60 below it.
            spriteBatch.Draw(_top, Vector2(0, -50), Color.White);
            spriteBatch.Draw(_bottom, Vector2(0, Device_Height - _bottom.Height + 60), Color.White);


            spriteBatch.Draw(GamesSelectScreen.Instance.top, Vector2(0, 0), Color.White);

            spriteBatch.Draw(GamesSelectScreen.Instance.sprite_sheet, Vector2(Device_Width / 2, 89), ScreenManager._sprites["package_name_box"]._source, Color.White, 0f, ScreenManager._sprites["package_name_box"].center, 1, SpriteEffects.None, 0);

            // Title drawn at 0.6 scale and centred by its scaled width, with a half-black shadow 1
            // left and 1 down.
            spriteBatch.DrawString(ArialFont, "BASIC", Vector2((Device_Width - 0.6f * ArialFont.MeasureString("BASIC").X) / 2 - 1, 76), Color.Black * 0.5f, 0, Vector2(0, 0), 0.6f, SpriteEffects.None, 0);
            spriteBatch.DrawString(ArialFont, "BASIC", Vector2((Device_Width - 0.6f * ArialFont.MeasureString("BASIC").X) / 2, 75), Color.White, 0, Vector2(0, 0), 0.6f, SpriteEffects.None, 0);

            // 0.707 is the same scale passed to SetImage when the back button is tapped.
            if (clicked_button_number == 900)
            {
                spriteBatch.Draw(GamesSelectScreen.Instance.sprite_sheet, back_button_position, ScreenManager._sprites["back_button"]._source, Color.White, 0f, ScreenManager._sprites["back_button"].center, clicked_button.GetScale(), SpriteEffects.None, 0);
            }
            else
            {
                spriteBatch.Draw(GamesSelectScreen.Instance.sprite_sheet, back_button_position, ScreenManager._sprites["back_button"]._source, Color.White, 0f, ScreenManager._sprites["back_button"].center, 0.707f, SpriteEffects.None, 0);
            }

            // The number is drawn at 0.6 scale and starts offsetCoinX + 15 from the right edge, so
            // it ends 15 pixels from the edge whatever its length. The coin sits 20 pixels to its
            // left.
            float offsetCoinX = 0.6f * ScreenManager.shop_font.MeasureString(screenManager.TotalCoins + "").Width;
            spriteBatch.Draw(sprite_sheet, Vector2(Device_Width - offsetCoinX - 35, back_button_position.Y + 16 - 10), ScreenManager._sprites["coin"]._source, Color.White, 0f, ScreenManager._sprites["coin"].center, 0.35f, SpriteEffects.None, 0);
            spriteBatch.DrawString(ScreenManager.shop_font, screenManager.TotalCoins + "", Vector2(Device_Width - offsetCoinX - 15, back_button_position.Y - 10), Color.White, 0, Vector2(0, 0), 0.6f, SpriteEffects.None, 0);
            base.Draw(gameTime);
        }

        #endregion
        /// <summary>
        /// Builds an Android dialog on the activity and posts Show to the UI thread with
        /// RunOnUiThread. Both buttons call Do_full_screen afterwards, and SetCancelable(false)
        /// stops it being dismissed without a choice.
        /// </summary>
        void ShowMessage(ScreenManager screenManager, string previous_pack, string price)
        {
            Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(Activity1._instance);
            alert.SetTitle("Package Locked");
            alert.SetMessage("Complete 100 Levels in " + previous_pack + " pack OR Unlock this pack for " + price + " coins");

            alert.SetPositiveButton("Unlock Now", (senderAlert, args) =>
            {
                YesClick();
                screenManager.Do_full_screen();
            });

            alert.SetNegativeButton("Later", (senderAlert, args) =>
            {
                screenManager.Do_full_screen();
            });


            alert.SetCancelable(false);
            alert.SetOnCancelListener(Activity1._instance);

            Activity1._instance.RunOnUiThread(() =>
            {
                alert.Show();
            });
        }

        /// <summary>
        /// Buys the package at LevelPage.Instance.selectedCastle when the coins cover its price. It
        /// records the unlock in the database, marks the package open, deducts the price and
        /// confirms. With 500 coins and a price of 300, the pack opens and 200 coins remain.
        /// </summary>
        void YesClick()
        {

            if (screenManager.TotalCoins >= packages[LevelPage.Instance.selectedCastle].price)
            {
                DatabaseHelperClass db = new DatabaseHelperClass();
                db.UnlockPackage(packages[LevelPage.Instance.selectedCastle].package_name);
                packages[LevelPage.Instance.selectedCastle].is_open = true;
                screenManager.UpdateCoins(-packages[LevelPage.Instance.selectedCastle].price);
                screenManager.ShowAlertDialog("Package Unlocked", packages[LevelPage.Instance.selectedCastle].package_name + " has been unlocked.");
            }
            else
            {
                screenManager.ShowAlertDialog("Not Enough Coins", "Earn free coins by watching video advertisements.");
            }
        }
        /// <summary>
        /// Saves LevelPage.actualLevel for package ID. Any exception is swallowed, so a failed
        /// write leaves no trace.
        /// </summary>
        public static void UpdateMainLevel(int ID)
        {
            try
            {
                DatabaseHelperClass db = new DatabaseHelperClass();

                db.UpdatePackageInfo(ID, LevelPage.actualLevel);
            }
            catch { }
        }

        /// <summary>
        /// Only constructs a DatabaseHelperClass and drops it; any exception from construction is
        /// swallowed.
        /// </summary>
        public static void UpdateMoves()
        {
            try
            {
                new DatabaseHelperClass();
            }
            catch { }
        }
    }
}
