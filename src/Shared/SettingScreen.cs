/*
 * Draws the settings overlay: a dimmed backdrop, the settings panel from the level-select sprite
 * sheet, on/off switches for sound and music, and a rate button. The switch images follow
 * screenManager.settingArray, whose first two entries index _button_state. Update maps taps to
 * fixed screen rectangles. A hit plays the click sound and hands a task number to the shared
 * clicked_button, while the rate button calls FeedbackHelper directly. The single instance is
 * created lazily through Instance.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using Shared.Helpers;

namespace Shared
{
    class SettingScreen : GameScreen
    {

        private static SettingScreen _instance;

        /// <summary>
        /// Created on first access and reused after that, so fields such as clicked_button_number
        /// carry over between visits until ReInitialize resets them.
        /// </summary>
        public static SettingScreen Instance
        {

            get
            {
                if (_instance == null)
                {

                    _instance = new SettingScreen();

                }

                return _instance;
            }

        }

        string[] _sound_text = new string[] { "Sound ON", "Sound OFF", "Music ON", "Music OFF" };

        /// <summary>
        /// Indexed by settingArray values, so those values must be 0 (on) or 1 (off).
        /// </summary>
        string[] _button_state = new string[] { "button_on", "button_off" };


        public SettingScreen()
        {

            // Of the three ad-slot flags, only the bottom banner is requested for this screen.
            this.isBottomAddAvailable = true;
            this.isServerAddAvailable = false;
            this.isTopAddAvailable = false;
            this.myGestureType = GestureType.Tap;

        }

        public override void LoadContent()
        {
            base.LoadContent();
        }

        public override void Initialize()
        {


            // One button object serves every control; each tap gives it the image and task it
            // needs.
            clicked_button = new CustomButton("", 0);

            base.Initialize();
        }

        public override void ReInitialize()
        {

            // A value of -1 means nothing has been pressed since the screen was entered again. The
            // values 0 and 1 mark the switches, and 2 marks the close button.
            clicked_button_number = -1;

            base.ReInitialize();
        }

        public void Draw1(GameTime gameTime)
        {

            spriteBatch.Draw(this.screenManager.blank, Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.6f);

            Texture2D sprite_sheet = GamesSelectScreen.Instance.sprite_sheet;

            spriteBatch.Draw(sprite_sheet, Vector2((Device_Width - ScreenManager._sprites["setting_page"]._source.Width) / 2, 200), ScreenManager._sprites["setting_page"]._source, Color.White);

            base.Draw(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {

            // A black fill at 0.75 alpha dims the screen behind the panel, which is centred
            // horizontally at y 200.
            spriteBatch.Draw(this.screenManager.blank, Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.75f);


            Texture2D sprite_sheet = GamesSelectScreen.Instance.sprite_sheet;

            spriteBatch.Draw(sprite_sheet, Vector2((Device_Width - ScreenManager._sprites["setting_page"]._source.Width) / 2, 200), ScreenManager._sprites["setting_page"]._source, Color.White);


            // Each label is drawn twice. A half-transparent black copy sits one pixel left and one
            // pixel down, and the coloured text goes on top, giving a drop shadow. Scale 0.5
            // halves the font size.
            spriteBatch.DrawString(gameFont, "Sound", Vector2(139, 311), Color.Black * 0.5f, 0, Vector2(0, 0), 0.5f, SpriteEffects.None, 0);
            spriteBatch.DrawString(gameFont, "Sound", Vector2(140, 310), Color.LightGoldenrodYellow, 0, Vector2(0, 0), 0.5f, SpriteEffects.None, 0);
            // settingArray[0] chooses the sound switch image, so 0 draws "button_on" and 1 draws
            // "button_off". Music below uses settingArray[1].
            spriteBatch.Draw(GamesSelectScreen.Instance.sprite_sheet, Vector2(260, 310), ScreenManager._sprites[this._button_state[this.screenManager.settingArray[0]]]._source, Color.White);

            spriteBatch.DrawString(gameFont, "Music", Vector2(139, 381), Color.Black * 0.5f, 0, Vector2(0, 0), 0.5f, SpriteEffects.None, 0);
            spriteBatch.DrawString(gameFont, "Music", Vector2(140, 380), Color.LightGoldenrodYellow, 0, Vector2(0, 0), 0.5f, SpriteEffects.None, 0);
            spriteBatch.Draw(GamesSelectScreen.Instance.sprite_sheet, Vector2(260, 380), ScreenManager._sprites[this._button_state[this.screenManager.settingArray[1]]]._source, Color.White);

            spriteBatch.Draw(GamesSelectScreen.Instance.sprite_sheet, Vector2((Device_Width - ScreenManager._sprites["rate_button"]._source.Width) / 2, 440), ScreenManager._sprites["rate_button"]._source, Color.White);

            base.Draw(gameTime);

        }

        public override void Update(GameTime gameTime)
        {

            // Queued gestures are drained here. A hit on close or rate breaks out of the while
            // loop and leaves further gestures for the next frame. A switch hit only leaves the
            // inner for loop.
            while (TouchPanel.IsGestureAvailable)
            {

                gesture = TouchPanel.ReadGesture();

                if (gesture.GestureType == GestureType.Tap)
                {

                    // The close button's hit area is the 50×50 square at (413, 230).
                    if (this.screenManager.checkPoints(Rectangle(413, 230, 50, 50)))
                    {

                        this.screenManager.Click();
                        this.clicked_button_number = 2;
                        this.clicked_button.SetImage("close_button", 0.525f);
                        // ClickTask.Back is passed to clicked_button as its int task number.
                        this.clicked_button.Click((int)ClickTask.Back, true, false);

                        break;
                    }

                    if (this.screenManager.checkPoints(Vector2((Device_Width - ScreenManager._sprites["rate_button"]._source.Width) / 2, 440), ScreenManager._sprites["rate_button"]._source.Width, ScreenManager._sprites["rate_button"]._source.Height))
                    {

                        FeedbackHelper.Default.Review(true);
                        break;
                    }

                    for (int i = 0; i < 2; i++)
                    {
                        // Switch hit boxes are 110×46 at x 255, 70 pixels apart: i 0 covers y
                        // 310–356 (sound) and i 1 covers y 380–426 (music), matching where Draw
                        // places them.
                        if (this.screenManager.checkPoints(Rectangle(255, 310 + i * 70, 110, 46)))
                        {

                            this.screenManager.Click();
                            this.clicked_button_number = i;
                            this.clicked_button.SetImage("castle_button", 0.8f);
                            // The task number is 12 + i, so 12 for sound and 13 for music, handed
                            // to clicked_button.
                            this.clicked_button.Click(12 + i, true, false);

                            break;
                        }
                    }
                }
            }

            // Called every frame, not only on frames with a tap.
            clicked_button.Update();

            base.Update(gameTime);
        }

    }
}
