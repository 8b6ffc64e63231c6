/*
 * Abstract base for the game's screens. It gives empty virtual lifecycle hooks for subclasses to
 * override, and shortcuts to the ScreenManager singleton, its sprite batch and content manager,
 * and the shared fonts, gesture and mouse state. The small geometry and color helpers overwrite
 * one static value each and return it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using System.Collections.Generic;

namespace Shared
{
    // Base Class for all screens.

    public abstract class GameScreen
    {
        private int ButtonWidth = 200;
        private int ButtonHeight = 70;
        /// <summary>
        /// Static scratch values shared by every screen. Rectangle, Vector2, Point and Color are
        /// structs, so each helper returns a copy, and later calls do not change results already
        /// handed out.
        /// </summary>
        static Rectangle rect = new Rectangle(0, 0, 0, 0);
        static Vector2 vect = new Vector2(0, 0);
        static Point _point = new Point(0, 0);
        static Color _color = Color.White;
        private float TextScaling = 1F;

        List<string> WordsString = new List<string>();
        private bool isTop;
        private bool isBottomAdd;
        private bool isBanner;
        static SpriteFont font;

        public int Button_Width { get { return ButtonWidth; } set { ButtonWidth = value; } }
        public int Button_Height { get { return ButtonHeight; } set { ButtonHeight = value; } }
        public float Text_Scaling { get { return TextScaling; } set { TextScaling = value; } }

        public List<string> wordsList { get { return WordsString; } set { WordsString = value; } }

        public bool isTopAddAvailable { get { return isTop; } set { isTop = value; } }
        public bool isBottomAddAvailable { get { return isBottomAdd; } protected set { isBottomAdd = value; } }
        public bool isServerAddAvailable { get { return isBanner; } protected set { isBanner = value; } }

        public SpriteBatch spriteBatch { get { return screenManager.spriteBatch; } }

        public ScreenManager screenManager { get { return ScreenManager._instance; } set { myScreenManager = value; } }

        /// <summary>
        /// Chooses the font from ScreenManager.language and caches it in the static font field. If
        /// the language matches neither case, the previously cached font is returned, which is null
        /// before any match.
        /// </summary>
        public static SpriteFont gameFont
        {
            get
            {
                switch (ScreenManager.language)
                {
                    case ScreenManager.Language.English:
                        font = ScreenManager.GameFont;
                        break;

                    case ScreenManager.Language.NonEnglish:
                        font = ScreenManager.ArialFont;
                        break;
                }

                return font;

            }
        }

        public static SpriteFont ArialFont { get { return ScreenManager.ArialFont; } }

        public CustomButton clicked_button;
        public int clicked_button_number;

        ScreenManager myScreenManager;

        GestureType gestureType;
        /// <summary>
        /// Setting this also sets TouchPanel.EnabledGestures globally, so the last screen to assign
        /// it decides which gestures are reported.
        /// </summary>
        public GestureType myGestureType
        {
            get { return gestureType; }
            set
            {
                gestureType = value;
                TouchPanel.EnabledGestures = value;
            }
        }

        /// <summary>
        /// Both properties pass through to static ScreenManager fields, so all screens share one
        /// current gesture and one mouse state.
        /// </summary>
        public GestureSample gesture { get { return ScreenManager.gesture1; } protected set { ScreenManager.gesture1 = value; } }
        public MouseState MouseState { get { return ScreenManager.mouseState1; } protected set { ScreenManager.mouseState1 = value; } }

        /// <summary>
        /// A fixed 480 by 800 layout size, returned whatever the real device size is.
        /// </summary>
        public int Device_Width { get { return 480; } }
        public int Device_Height { get { return 800; } }

        public virtual void Initialize()
        {

        }

        public virtual void ReInitialize()
        {

        }

        public virtual void LoadContent()
        {

        }

        public virtual void Draw(GameTime gameTime)
        {

        }

        public virtual void SetAdRectangle()
        {

        }

        public virtual void Update(GameTime gameTime)
        {

        }

        public virtual void UnloadContent()
        {

        }

        // Used widely for Loading Assests, Scaling, Conversion to float and int

        public T LoadAsset<T>(string assetsName)
        {
            // Loads through the screen manager's shared content manager, so assets are shared
            // across screens.
            return screenManager.screenManagerContent.Load<T>(assetsName);
        }

        public Rectangle Rectangle(int x, int y, int width, int height)
        {
            rect.X = x;
            rect.Y = y;
            rect.Width = width;
            rect.Height = height;
            return rect;
        }

        public Vector2 Vector2(float x, float y)
        {
            vect.X = x;
            vect.Y = y;
            return vect;
        }

        public Point PointCustom(int x, int y)
        {
            _point.X = x;
            _point.Y = y;
            return _point;
        }

        public Color ColorUpdate(byte R, byte G, byte B, byte A)
        {
            _color.R = R;
            _color.G = G;
            _color.B = B;
            _color.A = A;
            return _color;
        }
    }
}
