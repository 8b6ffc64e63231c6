/*
 * Sets up the game loop and launches the first screen. The constructor configures portrait
 * full-screen graphics, drag gestures and a fixed frame time. It also adds a ScreenManager as a
 * game component, so the ScreenManager is updated and drawn with the game. LoadContent then makes
 * the splash screen current.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

namespace Shared
{
    public class Start : Game
    {
        private GraphicsDeviceManager graphicsDeviceManager;
        private SpriteBatch spriteBatch;
        private ScreenManager myScreenManager;

        public static Texture2D _backKey;

        public Start()
        {

            this.graphicsDeviceManager = new GraphicsDeviceManager(this);
            this.Content.RootDirectory = "Content";
            this.graphicsDeviceManager.SupportedOrientations = DisplayOrientation.Portrait;


            TouchPanel.EnableMouseGestures = true;
            TouchPanel.EnableMouseTouchPoint = true;
            // Only drag gestures are enabled here; tap is not in this set.
            TouchPanel.EnabledGestures = GestureType.DragComplete | GestureType.FreeDrag | GestureType.HorizontalDrag | GestureType.VerticalDrag;

            // 333333 ticks of 100 ns is about 33.3 ms, so the loop aims for roughly 30 frames per
            // second.
            this.TargetElapsedTime = TimeSpan.FromTicks(333333);
            this.graphicsDeviceManager.IsFullScreen = true;

            // While the game is inactive, the loop sleeps one second between frames.
            this.InactiveSleepTime = TimeSpan.FromSeconds(1);

            this.myScreenManager = new ScreenManager(this);
            this.Components.Add(this.myScreenManager);

            this.IsMouseVisible = true;

        }


        protected override void Initialize()
        {
            base.Initialize();
        }

        protected override void LoadContent()
        {
            base.LoadContent();

            spriteBatch = new SpriteBatch(GraphicsDevice);

            // The splash screen is shown first; it loads the audio and then moves on by itself.
            myScreenManager.setCurrentScreen(SplashScreen.Instance, false, false);

        }

    }
}
