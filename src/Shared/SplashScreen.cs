/*
 * Shows a full-screen logo while sounds and music load, then moves to the level-select screen.
 * LoadContent loads the audio and the logo image. Update lets one frame pass on the logo; on the
 * next it starts the music, initialises FeedbackHelper and switches screens.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Shared.Helpers;

namespace Shared
{
    sealed class SplashScreen : GameScreen
    {

        /// <summary>
        /// A static frame counter. The first Update moves it from 0 to 1 and the second performs
        /// the switch, then sets it back to 0 so a later visit waits again.
        /// </summary>
        public static int progressvalue = 0;

        private Texture2D Logo;

        private static SplashScreen splashScreen;

        /// <summary>
        /// Private, so Instance is the only way to get the screen.
        /// </summary>
        private SplashScreen()
        {
        }


        public static SplashScreen Instance
        {

            get
            {
                if (splashScreen == null)
                {
                    splashScreen = new SplashScreen();
                }
                return splashScreen;

            }
        }

        public override void LoadContent()
        {
            AudioManager.LoadSounds(this.screenManager.screenManagerContent);
            AudioManager.LoadMusic(this.screenManager.screenManagerContent);

            this.Logo = this.screenManager.LoadImageUsingStream("logo.jpeg");
            base.LoadContent();
        }

        public override void Draw(GameTime gameTime)
        {
            this.spriteBatch.Draw(this.Logo, Rectangle(0, 0, this.Device_Width, this.Device_Height), Color.White);
            base.Draw(gameTime);
        }

        public override void Update(GameTime gameTime)
        {
            if (progressvalue < 1)
            {
                progressvalue++;
            }
            else
            {
                // Music starts here, after LoadContent has loaded it.
                AudioManager.PlayMusic();
                FeedbackHelper.Default.Initialise(this.screenManager, false);
                this.screenManager.setCurrentScreen(GamesSelectScreen.Instance, false, false);
                progressvalue = 0;
            }
            base.Update(gameTime);
        }
    }
}
