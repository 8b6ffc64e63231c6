/*
 * Shows the level-complete overlay from one shared instance, built once by Initialize and
 * refreshed by ReInitialize each time it opens. ReInitialize copies the star count from GamePlay
 * and works out the pack's progress from CastlePage and LevelPage. Update then animates the earned
 * stars and the progress bar each frame and reads taps. The first tap on a button locks out
 * further taps through clicked_button_number until the next ReInitialize.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

using Shared;

namespace Flow
{
    /// <summary>
    /// Level-complete screen, shown over the finished board. It plays the stars earned in this
    /// play, shows the moves and the pack's progress, and offers the next level, the pack list and
    /// share. Back goes to the level page (ScreenManager.Fill_back).
    /// </summary>
    class GameSummary : GameScreen
    {
        private static GameSummary _instance;

        /// <summary>
        /// Built on first read and kept afterwards, so the stars and buttons made in Initialize
        /// persist between showings.
        /// </summary>
        public static GameSummary Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GameSummary();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Set by GamePlay when this play opened the next level, so the progress bar moves by one.
        /// </summary>
        internal static bool can_update_bar;

        private Star[] _stars = new Star[3];
        /// <summary>
        /// These arrays run in parallel by index: button i uses frame _names[i] and caption
        /// _captions[i], and passes _tasks[i] when clicked.
        /// </summary>
        private CustomButton[] _buttons = new CustomButton[3];
        private string[] _names = { "summary_next", "summary_packs", "summary_share" };
        private string[] _captions = { "Next", "Packs", "Share" };
        private ClickTask[] _tasks = { ClickTask.NextLevel, ClickTask.RestartLevel, ClickTask.Share };
        private int earned_stars;
        private float bar_progress;
        private float bar_target;

        private GameSummary()
        {
            isBottomAddAvailable = true;
            myGestureType = GestureType.Tap;
        }

        public override void Initialize()
        {
            for (int i = 0; i < 3; i++)
            {
                // Each star starts 10 frames after the previous.
                _stars[i] = new Star(StarSlot(i), 0, 10 + i * 10, new Vector2(0.6f, 0.6f), i + 1);
                _buttons[i] = new CustomButton(_names[i], 1f, new Vector2(120 + i * 120, 540));
            }
            base.Initialize();
        }

        public override void ReInitialize()
        {
            clicked_button_number = -1;
            earned_stars = GamePlay.Instance.stars;
            // Every star is reset, so a star lit in the previous showing goes dark; only the first
            // earned_stars are started again.
            for (int i = 0; i < 3; i++)
            {
                _stars[i].Reset();
                if (i < earned_stars)
                {
                    _stars[i].Start();
                }
            }

            PackageInfo package = CastlePage.Instance.packages[LevelPage.Instance.selectedCastle];
            // Completed levels over the pack's size: opened_levels 6 and total_levels 20 give 5/20
            // = 0.25.
            bar_target = (float)(package.opened_levels - 1) / package.total_levels;
            // With can_update_bar set, the bar starts one level short (0.25 - 0.05 = 0.20) and
            // Update grows it back; otherwise it starts at the target and stays still.
            bar_progress = can_update_bar ? bar_target - 1f / package.total_levels : bar_target;

            AudioManager.PlaySound("clear");
            screenManager.ShowInterstitialAd(CastlePage.GamePlayLevel);
            base.ReInitialize();
        }

        public override void Update(GameTime gameTime)
        {
            for (int i = 0; i < earned_stars; i++)
            {
                _stars[i].Movement();
            }
            // Grows by 0.002 per frame and is capped at the target, so the 0.05 step takes 25
            // frames.
            bar_progress = Math.Min(bar_target, bar_progress + 0.002f);

            for (int i = 0; i < 3; i++)
            {
                _buttons[i].Update();
            }

            // Every queued gesture is drained each frame, so taps made while a button is locked
            // are read and discarded rather than kept for later.
            while (TouchPanel.IsGestureAvailable)
            {
                gesture = TouchPanel.ReadGesture();
                if (gesture.GestureType == GestureType.Tap && clicked_button_number == -1)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        Rectangle source = _buttons[i]._button.getSource().Value;
                        // The button's position is its middle, so half the frame size is taken off
                        // to get the top-left corner, which is passed with the frame's width and
                        // height; getSource().Value needs a frame name, which every button here
                        // has.
                        if (screenManager.checkPoints(_buttons[i]._button.getPosition() - Vector2(source.Width / 2, source.Height / 2), source.Width, source.Height))
                        {
                            screenManager.Click();
                            clicked_button_number = i;
                            _buttons[i].Click((int)_tasks[i]);
                            break;
                        }
                    }
                }
            }
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            spriteBatch.Draw(screenManager.blank, Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.7f);
            Texture2D sprite_sheet = GamesSelectScreen.Instance.sprite_sheet;
            spriteBatch.Draw(sprite_sheet, Vector2(Device_Width / 2, 400), ScreenManager._sprites["level_complete"]._source, Color.White, 0, ScreenManager._sprites["level_complete"].center, 1, SpriteEffects.None, 0);

            DrawCentered("Level " + CastlePage.GamePlayLevel + " Complete", 215, 0.55f, Color.White);

            Texture2D star = GamePlay.Instance.particle;
            for (int i = 0; i < 3; i++)
            {
                // Dim slots for all three stars; the earned ones animate over them.
                spriteBatch.Draw(star, StarSlot(i), null, Color.Gray * 0.4f, 0, Vector2(star.Width / 2, star.Height / 2), 0.6f, SpriteEffects.None, 0);
                if (i < earned_stars)
                {
                    _stars[i].Draw(spriteBatch, Vector2(0, 0));
                }
            }

            // best_moves counts from zero while GamePlayLevel counts from one, so level 1 reads
            // entry 0.
            DrawCentered("Moves: " + GamePlay.Instance.moves + "   Best: " + LevelPage.Instance.best_moves[CastlePage.GamePlayLevel - 1], 380, 0.45f, Color.White);

            PackageInfo package = CastlePage.Instance.packages[LevelPage.Instance.selectedCastle];
            spriteBatch.Draw(screenManager.blank, Rectangle(90, 430, 300, 20), Color.Gray);
            // The fill width is 300 px times the fraction: 0.20 draws 60 px of the track.
            spriteBatch.Draw(screenManager.blank, Rectangle(90, 430, (int)(300 * bar_progress), 20), Color.LimeGreen);
            DrawCentered(package.package_name + "  " + (package.opened_levels - 1) + "/" + package.total_levels, 460, 0.4f, Color.White);

            for (int i = 0; i < 3; i++)
            {
                Vector2 position = _buttons[i]._button.getPosition();
                _buttons[i].Draw(spriteBatch, position);
                DrawCentered(_captions[i], (int)position.Y + 55, 0.35f, Color.White, position.X);
            }
            base.Draw(gameTime);
        }

        // The middle star sits higher.
        private Vector2 StarSlot(int i)
        {
            // Slots are at x 150, 240 and 330, at y 310 for the outer two and 290 for the middle
            // one.
            return Vector2(150 + i * 90, i == 1 ? 290 : 310);
        }

        private void DrawCentered(string text, int y, float scale, Color color, float x = 240)
        {
            // MeasureString gives the unscaled width, so it is scaled before halving: 200 px of
            // text at scale 0.5 starts 50 px left of x, at 190 for the default x of 240.
            spriteBatch.DrawString(gameFont, text, Vector2(x - scale * gameFont.MeasureString(text).X / 2, y), color, 0, Vector2(0, 0), scale, SpriteEffects.None, 0);
        }
    }
}
