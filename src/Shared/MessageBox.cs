/*
 * A single shared pause-style overlay that dims the screen, draws a panel with three stacked
 * buttons, and turns taps into either a pressed-button choice or a screen swap. ReInitialize must
 * run before each showing: it clears the press state and sets up the tween object and the screen
 * manager's tween target. Each Update advances the scale animation and then reads the queued tap
 * gestures. Draw reads clicked_button_number to pick which button uses the animated scale, and
 * updtion maps a numeric choice to a navigation action.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Plugin.InAppBilling;
using TweenEngine;

namespace Shared
{
    internal sealed class MessageBox : GameScreen
    {
        #region Declarations

        private const int massageBox_Width=470;
        private const int massageBox_Height = 532;

        public massageState drawMassageOn;
        private TweenAccesors.TweenObject _tweenObject;

        public bool isButtonClicked;
        public static int leftGap;
        private Texture2D[] Button = new Texture2D[2];
        public int[] _scale = new int[3];
        public bool[] isClick = new bool[3];
        /// <summary>
        /// Backing field for Instance, created on first access and reused after that, so
        /// per-showing state is reset in ReInitialize rather than in the constructor.
        /// </summary>
        private static MessageBox massageBox;
        private int[] button = new int[3] { 13, 12, 14};

        #endregion

        #region Constructor, Property and Initializers
        /// <summary>
        /// Private so the instance comes from Instance. Text scale is 0.75 for English and 0.6 for
        /// NonEnglish; any other language value leaves Text_Scaling unchanged.
        /// </summary>
        private MessageBox()
        {
            isBottomAddAvailable = true;
            isTopAddAvailable = false;
            isServerAddAvailable = false;            
            myGestureType = GestureType.Tap;
            switch (ScreenManager.language)
            {
                case ScreenManager.Language.English:
                    Text_Scaling = 0.75f;
                    break;
                case ScreenManager.Language.NonEnglish:
                    Text_Scaling = 0.6f;
                    break;
                default:
                    break;
            }
        }

        public static MessageBox Instance
        {
            get
            {
                if (massageBox == null)
                {
                    massageBox = new MessageBox();
                }
                return massageBox;
            }
        }

        public override void Initialize()
        {
            clicked_button = new CustomButton("", 0.97f);
            _tweenObject = new TweenAccesors.TweenObject();
            base.Initialize();
        }

        public override void ReInitialize()
        {            
            for (int i = 0; i < isClick.Length; i++)
            {
                isClick[i] = false;
                _scale[i] = 0;
            }
            isButtonClicked = false;            
            leftGap = Device_Width;
            // -1 means no button is pressed. Update hit-tests buttons only while it holds this
            // value, so without this reset the buttons would stop responding.
            clicked_button_number = -1;
            _tweenObject.Equation = TweenEngine.TweenEquations.easeOutBack;
            _tweenObject.Location = new Vector2(0f, -600f);
            screenManager.UpdateTweenTarget(_tweenObject, 1, 1f, 0f);
            base.ReInitialize();
        }
        #endregion

        #region Load, Set, Draw, Update, UpdateScale

        public override void LoadContent()
        {
            base.LoadContent();
        }

        public override void SetAdRectangle()
        {
            screenManager.adProviderRectangle = new Rectangle(0, 0, Device_Width, 80);
            base.SetAdRectangle();
        }

        public override void Draw(GameTime gameTime)
        {
            spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.7f);
            Texture2D sprite_sheet = GamesSelectScreen.Instance.sprite_sheet;
            spriteBatch.Draw(sprite_sheet, new Vector2(Device_Width / 2, Device_Height / 2), ScreenManager._sprites["pause"]._source, Color.White, 0.0f, ScreenManager._sprites["pause"].center, 0.9f, SpriteEffects.None, 0.0f);
            string[] names = new string[3] { "resume_setting", "pause_main", "pause_setting" };
            // Buttons are centred horizontally, 87 pixels apart, starting 64 above the centre; for
            // i = 2 the centre is Device_Height / 2 + 110. Only the pressed button takes
            // clicked_button's animated scale, and the rest stay at 0.97, the scale given to
            // CustomButton in Initialize.
            for (int i = 0; i < 3; i++)
            {
                if (clicked_button_number == i)
                {
                    spriteBatch.Draw(sprite_sheet, new Vector2(Device_Width / 2, Device_Height / 2 - 64 + i * 87), ScreenManager._sprites[names[i]]._source, Color.White, 0.0f, ScreenManager._sprites[names[i]].center, clicked_button.GetScale(), SpriteEffects.None, 0.0f);
                }
                else
                {
                    spriteBatch.Draw(sprite_sheet, new Vector2(Device_Width / 2, Device_Height / 2 - 64 + i * 87), ScreenManager._sprites[names[i]]._source, Color.White, 0.0f, ScreenManager._sprites[names[i]].center, 0.97f, SpriteEffects.None, 0.0f);
                }

            }
            base.Draw(gameTime);
        }

        public override void Update(GameTime gameTime)
        {
            // Exact float comparison: the tween is killed only when Location.Y lands precisely on
            // 850.
            if (_tweenObject.Location.Y == 850f)
            {
                screenManager.tweenManager.killTarget(_tweenObject);
            }
            clicked_button.Update();
            UpdateScale();
            // The breaks after an ad tap or a close tap leave this loop, so any gestures still
            // queued wait for the next Update. The break after a button hit only leaves the inner
            // for loop.
            while (TouchPanel.IsGestureAvailable)
            {
                gesture = TouchPanel.ReadGesture();
                if (gesture.GestureType == GestureType.Tap) // when one finger pressed on the device screen.
                {
                    if (screenManager.isClickOnAdd())
                    {
                        break;
                    }
                    // The 50-pixel square at (395, 240) swaps screens. It is tested before the
                    // buttons, so it still works after a button has been pressed.
                    if (screenManager.checkPoints(Rectangle(395, 240, 50, 50)))
                    {
                        screenManager.swapScreen();
                        break;
                    }
                    if (clicked_button_number == -1)
                    {
                        for (int i = 0; i < 3; i++)
                        {
                            // Hit boxes are 262 by 72 pixels, starting 130 left of centre and
                            // centred on each drawn row. For i = 0 the box spans y from
                            // Device_Height / 2 - 100 to Device_Height / 2 - 28.
                            if (screenManager.checkPoints(Rectangle(Device_Width / 2 - 130, Device_Height / 2 - 64 + i * 87 - 36, 90 + 172, 72)))
                            {
                                screenManager.Click();
                                clicked_button_number = i;
                                clicked_button.Click(50 + i, false, true);
                                break;
                            }
                        }
                    }
                }
            }
            base.Update(gameTime);
        }

        /// <summary>
        /// Does nothing unless isButtonClicked is set. A flagged entry rises by one per call and
        /// clears its flag on reaching 4; an unflagged entry falls to 0. For example, from 3 the
        /// test 3 + 1 &lt; 4 fails, so the entry is set to 4 and unflagged, then later calls step
        /// it down 3, 2, 1 and hold it at 0.
        /// </summary>
        public void UpdateScale(int screenNumber = 0)
        {
            if (isButtonClicked)
            {
                for (int i = 0; i < isClick.Length; i++)
                {
                    if (isClick[i])
                    {
                        if (_scale[i] + 1 < 4)
                        {
                            _scale[i]++;
                        }
                        else
                        {
                            _scale[i] = 4;
                            isClick[i] = false;
                        }
                    }
                    else if (_scale[i] - 1 > 0)
                    {
                        _scale[i]--;
                    }
                    else { _scale[i] = 0; }
                }
            }
        }

        #endregion

        #region for Game specifics
        // for updating each screen 
        public void updtion(int updationValue)
        {

            // Value 0 opens LevelPage, 2 swaps screens, and 1 or any other value does nothing.
            switch (updationValue)
            {                                
                case 0:
                    {
                        screenManager.setCurrentScreen(LevelPage.Instance, false, false);
                        break;
                    }
                case 1:
                    {
                        break;
                    }
                case 2:
                    {
                        screenManager.swapScreen();                        
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }
        #endregion
    }
}
