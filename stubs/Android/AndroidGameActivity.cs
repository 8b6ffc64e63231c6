// Stand-in for Android on the desktop: MonoGame's Android host (AndroidGameActivity). On a phone
// the touch screen feeds MonoGame's touch panel; here the mouse's left button does, through
// TouchFeeder, so TouchPanel.GetState() and the gestures work as on a phone. The keyboard's
// Escape key is the phone's back key.
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace Microsoft.Xna.Framework
{
    public class AndroidGameActivity : Android.App.Activity
    {
        private Game game;

        /// <summary>
        /// The running game's touch feeder, set when the game's view is handed over.
        /// </summary>
        public TouchFeeder Touch { get; private set; }

        // The game's view arrives here (null on the desktop); the game is MonoGame's Game.Instance.
        public override void SetContentView(Android.Views.View view)
        {
            base.SetContentView(view);
            game = (Game)typeof(Game).GetProperty("Instance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Touch = new TouchFeeder(game, this);
            game.Components.Add(Touch);
        }

        // The app goes to the background; on the desktop the game leaves.
        public override bool MoveTaskToBack(bool nonRoot)
        {
            base.MoveTaskToBack(nonRoot);
            game.Exit();
            return true;
        }

        /// <summary>
        /// Passes the mouse's left button to the touch panel each frame, before the screens update,
        /// and each press of Escape to the game as one press of the back key.
        /// </summary>
        public class TouchFeeder : GameComponent
        {
            private static readonly MethodInfo addEvent = typeof(TouchPanel).GetMethod("AddEvent", BindingFlags.NonPublic | BindingFlags.Static, null,
                new Type[] { typeof(int), typeof(TouchLocationState), typeof(Vector2), typeof(bool) }, null);

            private readonly AndroidGameActivity activity;
            private bool held;
            private Vector2 last;
            private bool backHeld;

            public TouchFeeder(Game game, AndroidGameActivity activity) : base(game)
            {
                this.activity = activity;
                UpdateOrder = -1;
            }

            // SDL's window mouse state, kept from its motion events. Mouse.GetState() reads SDL's
            // global state, which under some X servers (Xvfb) keeps the press point while the
            // button is held, so a drag would never move; this one follows the pointer.
            [DllImport("libSDL2-2.0.so.0")]
            private static extern uint SDL_GetMouseState(out int x, out int y);

            public override void Update(GameTime gameTime)
            {
                activity.ReturnToApp();
                MouseState mouse = Mouse.GetState();
                SDL_GetMouseState(out int x, out int y);
                Vector2 position = new Vector2(x, y);
                bool down = mouse.LeftButton == ButtonState.Pressed;
                if (down && !held)
                {
                    Feed(TouchLocationState.Pressed, position);
                }
                else if (down && position != last)
                {
                    Feed(TouchLocationState.Moved, position);
                }
                else if (!down && held)
                {
                    Feed(TouchLocationState.Released, position);
                }
                held = down;
                last = position;

                bool back = Keyboard.GetState().IsKeyDown(Keys.Escape);
                if (back && !backHeld)
                {
                    Shared.ScreenManager._instance.onBackKey();
                }
                backHeld = back;
            }

            /// <summary>
            /// One touch event at a position in window pixels, as the phone's view reports it;
            /// MonoGame scales it by TouchPanel.DisplayWidth/Height over the window size.
            /// </summary>
            public void Feed(TouchLocationState state, Vector2 windowPosition)
            {
                addEvent.Invoke(null, new object[] { 0, state, windowPosition, true });
            }
        }
    }
}
