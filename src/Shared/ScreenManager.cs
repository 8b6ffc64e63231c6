/*
 * Runs the game's screen flow on Android as one MonoGame component. It loads shared fonts,
 * textures and a click sound, and sets up a letterboxed 480x800 virtual camera. Each frame it
 * forwards Update to updateableGameScreen and Draw to drawableGameScreen, and when an overlay is
 * open it draws fadedGameScreen underneath. setCurrentScreen, swapScreen and onBackKey move
 * between screens kept in the static gameScreens list, while settings and the coin total are read
 * from and written to a local database. A one-second timer loads ads when its request flags are
 * set, and every Android dialog ends by restoring immersive full screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using System.Globalization;
using System.Xml.Serialization;
using System.Security.Cryptography;
using TweenEngine;
using TweenAccesors;
using MonoGame.Extended.BitmapFonts;
using MyCamera;
using MyCamera.ViewportAdapters;
using System.Timers;
using System.Threading;
using Android.Content;
using Android.App;
using Android.Net;
using Android.Views;
using Android.OS;
using Android.Widget;
using Android.Runtime;

namespace Shared
{
    /// <summary>
    /// The first instance created becomes the static _instance; later instances leave it untouched.
    /// </summary>
    public class ScreenManager : DrawableGameComponent
    {
        internal Dictionary<string, string> shared_values = new Dictionary<string, string>();
        public enum Orientation
        {
            Portrait,
            Landscape
        }
        public enum AdPriority
        {
            Google,
            Unity
        }
        public enum Language
        {
            English,
            NonEnglish
        }

        public static Language language;
        public Orientation screen_orientation;
        public int device_width;
        public int device_height;
        public ContentManager screenManagerContent;
        public SpriteBatch spriteBatch;
        public static SpriteFont GameFont;
        public static SpriteFont ArialFont;
        /// <summary>
        /// Every checkPoints variant that takes no position argument reads this gesture.
        /// </summary>
        public static GestureSample gesture1;
        public Texture2D blank;
        public static Texture2D massageBox;
        public static MouseState mouseState1;
        public TweenManager tweenManager;
        public int TotalCoins;
        public static BitmapFont shop_font;
        public static int CoinReward;
        public SoundEffectInstance click;
        public static GameScreen updateableGameScreen;
        public static GameScreen drawableGameScreen;
        /// <summary>
        /// When non-null, Draw paints this screen first and drawableGameScreen on top of it, which
        /// makes the current screen an overlay.
        /// </summary>
        public static GameScreen fadedGameScreen;
        public static GameScreen AddPageGameScreen;
        public BitmapFont _bitmapFont;
        public BitmapFont _newFont;
        private Rectangle fadedRect;
        public static XDocument languageManagerDocument;
        public static XDocument launguageDocument;
        private string currentCulture;
        public static string Game_Name;
        private float Button_BorderPercentage;
        private float TextScaling_Limit;
        public Rectangle adProviderRectangle;
        public static bool isBrowserLaunch;
        public static bool isScreenChange;
        public static int GameVersion;
        public static bool isNewVersionAvailable;
        public static float _backgoundScale;
        private System.Timers.Timer adLoadTimer;
        public AdPriority adPriority;
        public bool isWindowsPhone;
        private int bannerAdCount;
        public AdRequest _bannerAd;
        public Coin _coin_reward;
        public Matrix skeleton_projection;
        public int banner_ad_refresh_count;
        public AdManager _ads;
        public TweenTexture2D _number_show;
        public Activity1 _activiy;
        public static ScreenManager _instance;
        /// <summary>
        /// requestInterstitial and can_load_reward_video are one-shot requests: setting either
        /// makes the next timer tick load one ad and clear the flag.
        /// </summary>
        public bool requestInterstitial;
        public Camera2D _camera;
        public bool can_load_reward_video;

        /// <summary>
        /// Persisted settings by index: 0 from info.Sound, 1 from info.Music, 2 from info.Review, 3
        /// from info.Launch, 4 from info.Language. For sound and music 0 means on, because Click
        /// plays only at 0 and MusicUpdate stops audio when switching to 1.
        /// </summary>
        public int[] settingArray = new int[5];
        /// <summary>
        /// Paired by index with the labels in _text, so reordering one array without the other
        /// mislabels buttons and changes the id passed to Click.
        /// </summary>
        public CustomButton[] _button = new CustomButton[5];
        private string[] _text = { "Back", "Prev", "Restart", "Next", "Skip" };
        public string xml_folder = "";

        internal static Dictionary<string, SpriteReader.SpriteFrame> _sprites = new Dictionary<string, SpriteReader.SpriteFrame>();
        /// <summary>
        /// Static registry of every screen opened so far. Draw and Update find the current screens
        /// with IndexOf, so a screen must be added through setCurrentScreen before it becomes
        /// current.
        /// </summary>
        public static List<GameScreen> gameScreens = new List<GameScreen>();
        public static System.Random ran = new System.Random();
        private static Vector2 vect = new Vector2(0, 0);
        private static Color _color = Color.White;
        /// <summary>
        /// Scratch list of culture names from the matching Culture attribute in loadXml; the static
        /// overload clears it.
        /// </summary>
        private static List<string> workingList = new List<string>();
        public static bool is_successful_connected = false;

        /// <summary>
        /// Grants CoinReward coins only while free_coins is set, persisting the new total and
        /// starting the coin animation. Immersive mode is restored whether or not coins were given.
        /// </summary>
        internal void Reward_User(string ad_network) {

            if (free_coins) {
                UpdateCoins(CoinReward);
                RewardCoin(CoinReward);
            }


            Do_full_screen();

        
        }

        /// <summary>
        /// Clears free_coins so that a reward callback arriving after the video has closed adds
        /// nothing, then restores full screen.
        /// </summary>
        internal void CloseVideo() {
            if (free_coins) {
                free_coins = false;
            }
            Do_full_screen();
        }

        /// <summary>
        /// Gate for rewarded-video payouts; Initialize resets it to false.
        /// </summary>
        internal static bool free_coins;

        /// <summary>
        /// Reuses one static Vector2 instead of building new ones. Vector2 is a struct, so the
        /// caller gets a copy, and later calls do not change values already returned.
        /// </summary>
        public Vector2 Vector2(float x, float y)
        {
            vect.X = x;
            vect.Y = y;
            return vect;
        }

        /// <summary>
        /// Same reuse pattern as Vector2 above, applied to Color; each caller receives an
        /// independent copy.
        /// </summary>
        public Color ColorUpdate(byte R, byte G, byte B, byte A)
        {
            _color.R = R;
            _color.G = G;
            _color.B = B;
            _color.A = A;
            return _color;
        }

        public void DrawTopForGamePlay()
        {
            // Default background color for the in-game header.
            DrawTopForGamePlay(ColorUpdate(255, 249, 230, 255));
        }

        /// <summary>
        /// Draws the in-game header: a full-screen background, the level number within the current
        /// castle, a divider at y 75, and the coin counter with its add button. Must be called
        /// between BeginSpriteBatch and End.
        /// </summary>
        public void DrawTopForGamePlay(Color back_color)
        {
            spriteBatch.Draw(blank, Rectangle(0, 0, device_width, device_height), back_color);

            // Converts the global level into its number within the selected castle, offsetting by
            // 50 per castle index: level 57 in castle 1 gives 7.
            int level_in_castle = CastlePage.GamePlayLevel - 50 * LevelPage.Instance.selectedCastle;
            spriteBatch.DrawString(GameFont, "-" + level_in_castle.ToString(), Vector2(20, 27), Color.Gray, 0, Vector2(0, 0), 0.5f, SpriteEffects.None, 0);

            spriteBatch.Draw(blank, Rectangle(0, 75, device_width, 5), Color.Gray);

            spriteBatch.Draw(coin_back, Vector2(400, 40), null, Color.Gray, 0, Vector2(133, 40), 0.4f, SpriteEffects.None, 0);
            spriteBatch.Draw(coin, Vector2(346, 41), null, Color.White, 0, Vector2(43, 53), 0.4f, SpriteEffects.None, 0);
            spriteBatch.Draw(add_button, Vector2(438, 40), null, Color.White, 0, Vector2(28, 30), 0.5f, SpriteEffects.None, 0);

            string total_coins = TotalCoins.ToString();
            // Centers the coin count, drawn at scale 0.375, in an 80-unit band starting at x 354.
            // A string 64 units wide becomes 24 wide, so x = 354 + (80 - 24) / 2 = 382.
            float text_x = 354 + (80 - 0.375f * GameFont.MeasureString(total_coins).X) / 2;
            spriteBatch.DrawString(GameFont, total_coins, Vector2(text_x, 27), Color.White, 0, Vector2(0, 0), 0.375f, SpriteEffects.None, 0);
        }

        public void DrawBottomForGamePlay()
        {
            // Draws all five buttons with their label 50 units below the button center. The label
            // origin is half the unscaled text size, so the label stays centered at scale 0.3.
            for (int i = 0; i < 5; i++)
            {
                Vector2 button_position = _button[i]._button.getPosition();
                Vector2 text_size = GameFont.MeasureString(_text[i]);

                _button[i].Draw(spriteBatch, button_position);
                spriteBatch.DrawString(GameFont, _text[i], button_position + Vector2(0, 50), Color.White, 0, text_size / 2, 0.3f, SpriteEffects.None, 0);
            }
        }

        /// <summary>
        /// Enables Next only while the current level is below the selected castle's count of opened
        /// levels, and Prev only above level 1. TouchDetectionForButtons ignores gray buttons, so
        /// this must run before touches are checked.
        /// </summary>
        public void UpdateButtonStates()
        {
            if (CastlePage.GamePlayLevel < CastlePage.Instance.packages[LevelPage.Instance.selectedCastle].opened_levels)
                _button[3]._color = Color.White;
            else
                _button[3]._color = Color.Gray;

            if (CastlePage.GamePlayLevel > 1)
                _button[1]._color = Color.White;
            else
                _button[1]._color = Color.Gray;
        }

        public void UpdateButtons()
        {
            for (int i = 0; i < _button.Length; i++)
            {
                _button[i].Update();
            }
        }

        /// <summary>
        /// Tests the last gesture against a 62x62 box centered on each button, in order 0 to 4, and
        /// handles only the first enabled hit. The id passed on is 3 plus the index, so Back sends
        /// 3 and Skip sends 7. Returns false when nothing was hit.
        /// </summary>
        public bool TouchDetectionForButtons()
        {
            for (int i = 0; i < 5; i++)
            {
                if (checkPoints(_button[i]._button.getPosition() - Vector2(31, 31), 62, 62) && _button[i]._color == Color.White)
                {
                    Click();
                    _button[i].Click(3 + i, false, true);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Plays the shared click instance only when sound is on, that is when setting 0 is 0.
        /// </summary>
        public void Click()
        {
            if (settingArray[0] == 0)
            {
                click.Play();
            }
        }

        /// <summary>
        /// Reads stored settings and the ad flag at once through GetAdStatus, so settingArray and
        /// TotalCoins are valid before Initialize. _activiy comes from the activity's static
        /// instance, which therefore has to exist before this component is built.
        /// </summary>
        public ScreenManager(Game game) : base(game)
        {
            _coin_reward = new Coin();

            if (_instance == null)
            {
                _instance = this;
            }

            isNewVersionAvailable = false;

            Game_Name = "Pipe Puzzle";
            banner_ad_refresh_count = 600;


            GameVersion = 3;
            _activiy = Activity1._instance;

            _bannerAd = new AdRequest(this,"");
            GetAdStatus();
        }



        /// <summary>
        /// Loads the single common-info record and copies each field into settingArray or
        /// TotalCoins, treating an empty string as 0, or -1 for language. A non-numeric value makes
        /// Convert.ToInt32 throw out of this method and out of the constructor. Nothing changes
        /// when no record is returned.
        /// </summary>
        public void GetAdStatus()
        {

            DatabaseHelperClass DB = new DatabaseHelperClass();
            tblInfo info = DB.ReadCommonInfo();
            if (info != null)
            {
                if (!string.Equals(info.Sound, ""))
                {
                    settingArray[0] = Convert.ToInt32(info.Sound);
                }
                else
                    settingArray[0] = 0;

                if (!string.Equals(info.Music, ""))
                {
                    settingArray[1] = Convert.ToInt32(info.Music);
                }
                else
                    settingArray[1] = 0;
                if (!string.Equals(info.Review, ""))
                {
                    settingArray[2] = Convert.ToInt32(info.Review);
                }
                else
                    settingArray[2] = 0;
                if (!string.Equals(info.Launch, ""))
                {
                    settingArray[3] = Convert.ToInt32(info.Launch);
                }
                else
                    settingArray[3] = 0;

                if (!string.Equals(info.Language, ""))
                {
                    settingArray[4] = Convert.ToInt32(info.Language);
                }
                else
                    settingArray[4] = -1;

                if (!string.Equals(info.TotalCoin, ""))
                {
                    TotalCoins = Convert.ToInt32(info.TotalCoin);
                }
                else
                    TotalCoins = 0;

                // A stored EnableAds of "1" turns ads off; any other value, including an empty
                // one, leaves them on.
                if (info.EnableAds == "1")
                {
                    AdManager.is_enable_ads = false;
                }
                else
                {
                    AdManager.is_enable_ads = true;
                }
            }
        }


        /// <summary>
        /// Writes one field by its FieldEnum number. Any storage error is swallowed, so after a
        /// failure the in-memory value and the database can disagree.
        /// </summary>
        internal void UpdateInfo(int infoToUpdate, string updatedValue)
        {

            try
            {
                DatabaseHelperClass DB = new DatabaseHelperClass();
                DB.UpdateInfo(infoToUpdate, updatedValue);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Key/value variant of UpdateInfo, with the same silent error handling.
        /// </summary>
        internal void UpdateNewInfo(string key, string value)
        {

            try
            {
                DatabaseHelperClass DB = new DatabaseHelperClass();
                DB.UpdateNewInfo(key, value);
            }
            catch
            {

            }
        }


        /// <summary>
        /// Adds to the in-memory total first, then persists it. A negative count spends coins, and
        /// there is no lower bound here.
        /// </summary>
        internal void UpdateCoins(int number_of_coins_to_add)
        {
            TotalCoins = (TotalCoins + number_of_coins_to_add);
            Update_Coins_In_Database();
        }

        void Update_Coins_In_Database()
        {

            try
            {
                DatabaseHelperClass DB = new DatabaseHelperClass();

                DB.UpdateInfo((int)FieldEnum.TotalCoin, Convert.ToString(TotalCoins));
            }
            catch
            {

            }            
        }




        /// <summary>
        /// Shows a modal, non-cancelable alert. The builder is prepared on the calling thread, but
        /// Show is posted to the UI thread because Android views may only be touched there. OK
        /// returns to immersive mode.
        /// </summary>
        public void NotEnoughCoins()
        {

            Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(Shared.Activity1._instance);

            alert.SetTitle("Not Enough Coins");
            alert.SetMessage("Earn Free coins by watching advertisement videos by clicking Gift Box.");

            alert.SetPositiveButton("Ok", (senderAlert, args) =>
            {
                OnOkClick();
            });



            //run the alert in UI thread to display in the screen
            alert.SetCancelable(false);
            alert.SetOnCancelListener(_activiy);
            _activiy.RunOnUiThread(() =>
            {
                alert.Show();
            });

        }


        void OnOkClick()
        {
            Do_full_screen();
        }



        /// <summary>
        /// Builds a texture straight from a title-container file under xml_folder rather than
        /// through the content pipeline. The stream is disposed once the texture exists, and a
        /// missing file throws.
        /// </summary>
        public Texture2D LoadImageUsingStream(string image_name_with_extension)
        {
            using (var imageStream=TitleContainer.OpenStream(xml_folder+image_name_with_extension))
            {
                return Texture2D.FromStream(GraphicsDevice, imageStream);
            }
        }

        /// <summary>
        /// Resets per-session state and clears the screen registry. The ad timer and ad manager are
        /// created only once, so repeated Initialize calls do not stack timers. Setting
        /// requestInterstitial here makes the first timer tick request an interstitial.
        /// </summary>
        public override void Initialize()
        {
            
            free_coins = false;
            
            requestInterstitial = true;

            screenList.Clear();
           
            bannerAdCount = 0;

            CoinReward = 10;

            isWindowsPhone = true;

            if (adLoadTimer == null)
            {
                adLoadTimer = new System.Timers.Timer();
                // Tell the timer what to do when it elapses
                adLoadTimer.Interval = 1000;
                // System.Timers.Timer raises Elapsed on a thread-pool thread, not the game thread,
                // every 1000 ms.
                adLoadTimer.Elapsed += new ElapsedEventHandler(adLoadTimer_Elapsed);
                // Start it
                adLoadTimer.Start();
            }

            if (_ads == null)
            {
                _ads = new AdManager();
                _ads.CreateAd(_activiy);
            }

            _bannerAd.RequestAd();                       
           
            base.Initialize();
        }


        /// <summary>
        /// Each flag is cleared before its load call, so a failed load is not retried until the
        /// flag is set again. Exceptions are discarded so they do not escape the timer callback.
        /// </summary>
        protected void adLoadTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {                
                if (requestInterstitial) {
                    requestInterstitial = false;
                    LoadFullScreenAd();
                }
                if (can_load_reward_video) {
                    can_load_reward_video = false;
                    LoadRewardAd();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Opens the system share chooser with a plain-text recommendation that includes a store
        /// link built from this app's package name. Failures are ignored.
        /// </summary>
        public void Share()
        {
            try
            {
                var intent = new Android.Content.Intent(Android.Content.Intent.ActionSend);
                intent.SetType("text/plain");
                intent.PutExtra(Android.Content.Intent.ExtraSubject, "Pipe Puzzle : Line Art");
                string text = "\nLet me recommend you this amazing game\n\n";
                text += "https://play.google.com/store/apps/details?id=" + Shared.Activity1._instance.ApplicationContext.PackageName + "\n\n";
                intent.PutExtra(Android.Content.Intent.ExtraText, text);
                _activiy.StartActivity(Android.Content.Intent.CreateChooser(intent, "choose one"));
            }
            catch
            {

            }
        }


        public void ShowDialogWithButtons()
        {

        }

        /// <summary>
        /// Generic modal alert with a single OK button that restores immersive mode; like the other
        /// dialogs, it is shown on the UI thread.
        /// </summary>
        public void ShowAlertDialog(string title, string message)
        {
            Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(Shared.Activity1._instance);
            alert.SetTitle(title);
            alert.SetMessage(message);
            alert.SetPositiveButton("OK", (senderAlert, args) =>
            {
                Do_full_screen();
            });

            //run the alert in UI thread to display in the screen
            alert.SetCancelable(false);
            alert.SetOnCancelListener(_activiy);
            _activiy.RunOnUiThread(() =>
            {
                alert.Show();
            });

        }

        /// <summary>
        /// This and the following ad methods forward to AdManager. _ads is created in Initialize,
        /// so they need Initialize to have run.
        /// </summary>
        void LoadFullScreenAd()
        {
            _ads.LoadInterstitial();
        }

        public bool Is_Interstitial_Loaded()
        {
            return _ads.Is_Interstitial_Loaded();
        }

        void LoadRewardAd()
        {
            _ads.LoadRewardAd();
        }

        public void ShowRewardedVideo()
        {
            _ads.ShowRewardedVideo();
        }

        public bool IsRewardLoaded()
        {
            return _ads.IsRewardLoaded();
        }

        public bool Is_Any_Video_Ad_Available()
        {
            return _ads.Is_Any_Video_Ad_Available();
        }

        public void ShowInterstitialAd(int level)
        {
            _ads.ShowInterstitialAd(level);
        }


        /// <summary>
        /// GetOrientation always reports portrait, so the virtual size here is 480x800. The boxing
        /// adapter scales that size into the real window with letterboxing, and all camera-space
        /// drawing and hit tests use these virtual units.
        /// </summary>
        protected override void LoadContent()
        {
            if (GetOrientation() == Orientation.Landscape)
            {
                device_width = 800;
                device_height = 480;
                screen_orientation = Orientation.Landscape;
            }
            else
            {
                device_width = 480;
                device_height = 800;
                screen_orientation = Orientation.Portrait;
            }

            var viewportAdapter = new BoxingViewportAdapter(Game.Window, GraphicsDevice, device_width, device_height);
            _camera = new Camera2D(viewportAdapter);
            _camera.Zoom = 1;


            // Orthographic projection with y growing downward, top 0 and bottom device_height, to
            // match sprite coordinates.
            skeleton_projection = Matrix.CreateOrthographicOffCenter(0, device_width, device_height, 0, 1, 0);

            screenManagerContent = Game.Content;
            spriteBatch = new SpriteBatch(Game.GraphicsDevice);

            
            
            click = screenManagerContent.Load<SoundEffect>("btn").CreateInstance();

            GameFont = screenManagerContent.Load<SpriteFont>("gamefont");
            ArialFont = screenManagerContent.Load<SpriteFont>("Arial");
            blank = screenManagerContent.Load<Texture2D>("blank");

            
            shop_font = screenManagerContent.Load<BitmapFont>("shop");

            coin_back = screenManagerContent.Load<Texture2D>("coin_back");
            coin = screenManagerContent.Load<Texture2D>("coin");
            add_button = screenManagerContent.Load<Texture2D>("add_button");
            


            // Sized from the real viewport rather than the virtual size, because fade draws
            // without the camera transform.
            fadedRect = new Rectangle(0, 0, base.GraphicsDevice.Viewport.Width, base.GraphicsDevice.Viewport.Height);

            // Tween accessors and the waypoint limit are registered once, guarded by tweenManager
            // being null; any registration error is discarded.
            if (tweenManager == null)
            {
                tweenManager = new TweenManager();
                try
                {
                    Tween.registerAccessor(typeof(TweenObject), new Vector2Accessor());
                    Tween.registerAccessor(typeof(TweenTexture2D), new SpriteAccessor());
                    Tween.setWaypointsLimit(10);
                }
                catch
                {

                }
      
            }

            
            base.LoadContent();
        }


        /// <summary>
        /// Picks the language file from the device UI culture, then reads global layout values. The
        /// two-letter prefix ("fr" for "fr-FR") is matched against the attribute names of Culture
        /// elements. When the device's full culture name is in that attribute's comma list,
        /// "&lt;xx&gt;-&lt;XX&gt;.xml" is loaded. Substring(0, 2) needs a culture name at least two
        /// characters long.
        /// </summary>
        public void loadXml()
        {

            currentCulture = Convert.ToString(System.Globalization.CultureInfo.CurrentUICulture).Substring(0, 2);


            using (var stream = TitleContainer.OpenStream("Content\\multilingual\\laungageManager.xml"))
            {
                languageManagerDocument = XDocument.Load(stream);
            }

            foreach (XElement Properties in languageManagerDocument.Descendants("Culture"))
            {
                foreach (XAttribute item in Properties.Attributes())
                {
                    if (Convert.ToString(item.Name) == currentCulture)
                    {
                        workingList = item.Value.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries).ToList<String>();
                        foreach (string item1 in workingList)
                        {
                            if (item1 == Convert.ToString(System.Globalization.CultureInfo.CurrentUICulture))
                            {
                                // The file name repeats the two-letter code rather than using the
                                // matched name: a device culture of "pt-BR" listed under "pt"
                                // loads "pt-PT.xml". Changing currentCulture here also stops later
                                // attributes from matching.
                                currentCulture = currentCulture + "-" + currentCulture.ToUpper();
                                using (var stream1 = TitleContainer.OpenStream("Content\\multilingual\\" + currentCulture + ".xml"))
                                {
                                    launguageDocument = XDocument.Load(stream1);
                                    language = Language.NonEnglish;
                                    // This break leaves only the culture-name loop; the attribute
                                    // loop continues but can no longer match.
                                    break;
                                }
                            }

                        }
                    }
                }
                // Checked after every Culture element, so when the first element gives no match,
                // default.xml is loaded as English and the loop ends. launguageDocument is static
                // and not reset in this overload, so a document from an earlier call also counts
                // as found.
                if (launguageDocument == null)
                {
                    using (var stream1 = TitleContainer.OpenStream("Content\\multilingual\\default.xml"))
                    {
                        launguageDocument = XDocument.Load(stream1);
                        language = Language.English;
                        break;
                    }
                }
            }


            // Reads AppName, the text scaling limit for the chosen language as a fraction (80
            // becomes 0.8), and the raw button border percentage. With several GamePage elements
            // the last one wins, and a missing attribute throws NullReferenceException.
            foreach (XElement Properties in languageManagerDocument.Descendants("GamePage"))
            {
                Game_Name = Properties.Attribute("AppName").Value;

                switch (language)
                {
                    case Language.English:
                        TextScaling_Limit = Convert.ToSingle(Properties.Attribute("english_FontScalingLimitPercentage").Value);
                        TextScaling_Limit = TextScaling_Limit / 100;
                        break;

                    case Language.NonEnglish:
                        TextScaling_Limit = Convert.ToSingle(Properties.Attribute("nonEnglish_FontScalingLimitPercentage").Value);
                        TextScaling_Limit = TextScaling_Limit / 100;
                        break;
                }

                Button_BorderPercentage = Convert.ToSingle(Properties.Attribute("Button_BorderPercentage").Value);
            }

        }

        /// <summary>
        /// Switches to an explicitly given two-letter code. Unlike the instance overload, it resets
        /// the current document first and accepts the code as soon as a Culture attribute has that
        /// name, without checking a culture list. It loads the manager document only if it is not
        /// already loaded.
        /// </summary>
        public static void loadXml(String currentCulture)
        {
           
            workingList.Clear();
            launguageDocument = null;

            if (languageManagerDocument == null)
            {
                using (var stream = TitleContainer.OpenStream("Content\\multilingual\\laungageManager.xml"))
                {
                    languageManagerDocument = XDocument.Load(stream);
                }
            }

            foreach (XElement Properties in languageManagerDocument.Descendants("Culture"))
            {
                foreach (XAttribute item in Properties.Attributes())
                {
                    if (Convert.ToString(item.Name) == currentCulture)
                    {
                        currentCulture = currentCulture + "-" + currentCulture.ToUpper();
                        using (var stream1 = TitleContainer.OpenStream("Content\\multilingual\\" + currentCulture + ".xml"))
                        {
                            launguageDocument = XDocument.Load(stream1);
                            language = Language.NonEnglish;
                            // Here break exits the attribute loop directly.
                            break;
                        }
                    }
                }
                // Same fallback as the instance overload: no match in the first Culture element
                // loads default.xml as English and ends the loop.
                if (launguageDocument == null)
                {
                    using (var stream1 = TitleContainer.OpenStream("Content\\multilingual\\default.xml"))
                    {
                        launguageDocument = XDocument.Load(stream1);
                        language = Language.English;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Fills the current screen's wordsList from the element named after the screen's type,
        /// whose Texts attribute holds comma-separated keys. Each key is replaced by the same-named
        /// attribute of vimapTag in the language document, with "AppName" swapped for Game_Name, so
        /// Texts="play,exit" becomes the two translated strings. A key missing from vimapTag throws
        /// NullReferenceException.
        /// </summary>
        public void readXml()
        {
            foreach (XElement Properties in languageManagerDocument.Descendants(updateableGameScreen.GetType().Name))
            {

                updateableGameScreen.wordsList.Clear();

                updateableGameScreen.wordsList = Properties.Attribute("Texts").Value.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries).ToList<String>();
                // Trims spare capacity down to the item count.
                updateableGameScreen.wordsList.Capacity = updateableGameScreen.wordsList.Count;

                foreach (XElement vimapEnglish in launguageDocument.Descendants("vimapTag"))
                {

                    for (int i = 0; i < updateableGameScreen.wordsList.Count; i++)
                    {
                        updateableGameScreen.wordsList[i] = vimapEnglish.Attribute(updateableGameScreen.wordsList[i]).Value;

                        if (updateableGameScreen.wordsList[i].Contains("AppName"))
                        {
                            updateableGameScreen.wordsList[i] = updateableGameScreen.wordsList[i].Replace("AppName", Game_Name);
                        }
                    }

                }

            }
        }

        /// <summary>
        /// Same lookup for any class name. The list is passed by ref because it is replaced by a
        /// new list, and the caller's variable must end up pointing at it. Clearing the old list
        /// first also empties any other reference to it.
        /// </summary>
        public void readXml(string ClassName, ref List<string> wordsList)
        {
            foreach (XElement Properties in languageManagerDocument.Descendants(ClassName))
            {

                wordsList.Clear();


                wordsList = Properties.Attribute("Texts").Value.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries).ToList<String>();
                wordsList.Capacity = wordsList.Count;

                foreach (XElement vimapEnglish in launguageDocument.Descendants("vimapTag"))
                {

                    for (int i = 0; i < wordsList.Count; i++)
                    {
                        wordsList[i] = vimapEnglish.Attribute(wordsList[i]).Value;


                        if (wordsList[i].Contains("AppName"))
                        {
                            wordsList[i] = wordsList[i].Replace("AppName", Game_Name);
                        }
                    }

                }

            }
        }

        /// <summary>
        /// Fixed to portrait, so LoadContent always takes the 480x800 branch.
        /// </summary>
        Orientation GetOrientation()
        {
            return Orientation.Portrait;
        }

        /// <summary>
        /// Recomputes the virtual size from screen_orientation and rebuilds the camera and
        /// projection. It also tells the ad manager which banner slots the current screen allows,
        /// but skips that step before any screen is current.
        /// </summary>
        public void UpdateConfiguration()
        {
            if (screen_orientation == Orientation.Landscape)
            {
                device_width = 800;
                device_height = 480;
            }
            else
            {
                device_width = 480;
                device_height = 800;
            }

            var viewportAdapter = new BoxingViewportAdapter(Game.Window, GraphicsDevice, device_width, device_height);
            _camera = new Camera2D(viewportAdapter);
            _camera.Zoom = 1;

            if (updateableGameScreen != null) {

                _ads.UpdateAds(updateableGameScreen.isTopAddAvailable, updateableGameScreen.isBottomAddAvailable);
            }


            skeleton_projection = Matrix.CreateOrthographicOffCenter(0, device_width, device_height, 0, 1, 0);
        }

        /// <summary>
        /// Starts the shared batch with the camera's view matrix so screens draw in virtual units;
        /// the null states mean SpriteBatch defaults. Each Begin must be matched by End before the
        /// next Begin.
        /// </summary>
        public void BeginSpriteBatch()
        {
            Matrix m_TransformationMatrix = _camera.GetViewMatrix(Microsoft.Xna.Framework.Vector2.Zero);
            spriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null, m_TransformationMatrix);
        }

        /// <summary>
        /// With an overlay open, the faded screen is drawn first and the current one on top, in the
        /// same batch. Both screens must be in gameScreens, because IndexOf returns -1 otherwise
        /// and the indexer throws. The coin reward animation is drawn last so it covers both.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            Game.GraphicsDevice.Clear(Color.Black);

            BeginSpriteBatch();


            if (fadedGameScreen == null)
            {

                gameScreens[gameScreens.IndexOf(drawableGameScreen)].Draw(gameTime);

                AddPageGameScreen = drawableGameScreen;
            }
            else
            {

                gameScreens[gameScreens.IndexOf(fadedGameScreen)].Draw(gameTime);
                AddPageGameScreen = drawableGameScreen;
                gameScreens[gameScreens.IndexOf(drawableGameScreen)].Draw(gameTime);
            }

            _coin_reward.Draw(spriteBatch, GameFont, this);

            spriteBatch.End();

            base.Draw(gameTime);
        }


        public Texture2D coin;
        public Texture2D coin_back;
        public Texture2D add_button;

        
        /// <summary>
        /// Polls the back key through GamePad Back and then updates only updateableGameScreen.
        /// After that it advances tweens by the elapsed seconds and updates the coin animation. The
        /// pressed state is checked every frame, so onBackKey runs on each frame the button reads
        /// as pressed.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            GamePadState gamePad = GamePad.GetState(PlayerIndex.One);
            if (gamePad.Buttons.Back == ButtonState.Pressed) {
                onBackKey();
            }

            gameScreens[gameScreens.IndexOf(updateableGameScreen)].Update(gameTime);

            tweenManager.update((float)gameTime.ElapsedGameTime.TotalSeconds);

            _coin_reward.Update(this);
            base.Update(gameTime);
        }

        /// <summary>
        /// Starts the coin animation for coin_count coins; coin_offset is passed through to
        /// Coin.Initialize.
        /// </summary>
        public void RewardCoin(int coin_count, int coin_offset=1)
        {
            _coin_reward.Initialize(coin_count, this, coin_offset);
        }

        //-------------------------------------------TWEEN FOR TEXTURE 2D ------------------------------------//


        public void UpdateTween(TweenObject _tweenObject, int _accessor, float duration, float relativeTargetPosition, bool isNotRelative = false)
        {
            // isNotRelative selects an absolute target; otherwise the tween moves
            // relativeTargetPosition away from the current value. Easing comes from the object's
            // own Equation.
            if (isNotRelative)
            {
                Tween.to(_tweenObject, _accessor, duration)
                    .ease(_tweenObject.Equation)
                    .target(relativeTargetPosition)
                    .start(tweenManager);
            }
            else
            {
                Tween.to(_tweenObject, _accessor, duration)
                        .ease(_tweenObject.Equation)
                        .targetRelative(relativeTargetPosition)
                        .start(tweenManager);
            }


        }

        /// <summary>
        /// A call with exactly these four arguments binds here rather than to the overload above,
        /// because C# prefers the candidate that needs no omitted optional parameter. Both produce
        /// a relative tween.
        /// </summary>
        public void UpdateTween(TweenObject _tweenObject, int _accessor, float duration, float relativeTargetPosition)
        {
            Tween.to(_tweenObject, _accessor, duration)
                    .ease(_tweenObject.Equation)
                    .targetRelative(relativeTargetPosition)
                    .start(tweenManager);
        }

        /// <summary>
        /// Absolute-target counterpart of the overload above.
        /// </summary>
        public void UpdateTweenTarget(TweenObject _tweenObject, int _accessor, float duration, float relativeTargetPosition)
        {
            Tween.to(_tweenObject, _accessor, duration)
                    .ease(_tweenObject.Equation)
                    .target(relativeTargetPosition)
                    .start(tweenManager);
        }

        /// <summary>
        /// Absolute tween toward two values, such as a position.
        /// </summary>
        public void UpdateTween(TweenObject _tweenObject, int _accessor, float duration, Vector2 _target_position)
        {
            Tween.to(_tweenObject, _accessor, duration)
                    .ease(_tweenObject.Equation)
                    .target(_target_position.X, _target_position.Y).start(tweenManager);
        }

        /// <summary>
        /// With isReward_load, the object tweens to (0, 0) over 1 s and stays there. Otherwise it
        /// tweens to (0, 0) in 0.5 s, waits 2 s, then goes to (-510, -510) in 0.5 s, about 3 s in
        /// all.
        /// </summary>
        public void UpdateComplete(TweenObject _tweenObject, bool isReward_load = false)
        {
            if (isReward_load)
            {
                Tween.to(_tweenObject, 0, 1f)
                    .target(0, 0)
                    .ease(_tweenObject.Equation).start(tweenManager);
            }
            else
            {
                Timeline.createSequence()
                    .push(Tween.to(_tweenObject, 0, 0.5f).target(0, 0).ease(_tweenObject.Equation))
                    .push(Tween.to(_tweenObject, 0, 0.5f).target(-510, -510).ease(_tweenObject.Equation).Delay(2f))
                    .start(tweenManager);
            }
        }

        /// <summary>
        /// Back stars are made opaque, then grow and rotate to their final state over 0.5 s. Front
        /// stars start at scale 2 and rotation 360 and settle to the final scale and rotation 0
        /// within 0.25 s.
        /// </summary>
        public void UpdateStar(TweenTexture2D _tweenObject, Vector2 _finalScale, bool _isBackStar)
        {

            if (_isBackStar)
            {
                _tweenObject.setTransparency(1);
                Timeline.createParallel()
                        .beginParallel()
                        .push(Tween.to(_tweenObject, SpriteAccessor.SCALE, 0.50f).target(_finalScale.X, _finalScale.Y).ease(TweenEquations.easeNone))
                        .push(Tween.to(_tweenObject, SpriteAccessor.ROTATION_WITH_SCALING_DOWN, 0.50f).target(0, 0).ease(TweenEquations.easeNone))
                        .end()
                        .Delay(0).start(tweenManager);
            }
            else
            {
                _tweenObject.setScale(2, 2);
                _tweenObject.setRotation(360);

                Timeline.createParallel()
                        .beginParallel()
                        .push(Tween.to(_tweenObject, SpriteAccessor.SCALE, 0.25f).target(_finalScale.X, _finalScale.Y).ease(TweenEquations.easeNone))
                        .push(Tween.to(_tweenObject, SpriteAccessor.ROTATION, 0.25f).target(0).ease(TweenEquations.easeNone))
                        .end()
                        .Delay(0).start(tweenManager);

            }
        }

        /// <summary>
        /// Starts the object at the screen center with transparency 0 and scale 0. Phase one grows
        /// it to 1.5 with an overshooting ease while the rotation/scale-down tween runs, both over
        /// 1.5 s. Phase two moves it to target while scaling to scale, both over 1 s, so the effect
        /// lasts 2.5 s.
        /// </summary>
        public void Update_Power(TweenTexture2D _tweenObject, Vector2 target, float scale)
        {
            _tweenObject.setTransparency(0);
            _tweenObject.setPosition(device_width / 2, device_height / 2);

            _tweenObject.setScale(0, 0);
            Timeline.createSequence()
            .beginParallel()
            .push(Tween.to(_tweenObject, SpriteAccessor.SCALE, 1.5f).target(1.5f, 1.5f).ease(TweenEquations.easeOutBack))
            .push(Tween.to(_tweenObject, SpriteAccessor.ROTATION_WITH_SCALING_DOWN, 1.5f).target(1).ease(TweenEquations.easeNone))
            .end()
            .beginParallel()
            .push(Tween.to(_tweenObject, SpriteAccessor.POSITION, 1f).target(target.X, target.Y).ease(TweenEquations.easeInSine))
            .push(Tween.to(_tweenObject, SpriteAccessor.SCALE, 1f).target(scale, scale).ease(TweenEquations.easeInSine))
            .end()
            .start(tweenManager);
        }

        /// <summary>
        /// Scales from its present scale to 1 over 1 s, then moves to target while the
        /// rotation/scale-down tween runs, both over 0.75 s, for 1.75 s in all.
        /// </summary>
        public void Update_Point(TweenTexture2D _tweenObject, Vector2 target)
        {
            Timeline.createSequence()
            .push(Tween.to(_tweenObject, SpriteAccessor.SCALE, 1f).target(1f, 1f).ease(TweenEquations.easeOutBack))
            .beginParallel()
            .push(Tween.to(_tweenObject, SpriteAccessor.POSITION, 0.75f).target(target.X, target.Y).ease(TweenEquations.easeInSine))
            .push(Tween.to(_tweenObject, SpriteAccessor.ROTATION_WITH_SCALING_DOWN, 0.75f).target(0).ease(TweenEquations.easeInSine))
            .end()
            .start(tweenManager);
        }

        /// <summary>
        /// Absolute two-value tween with an easing chosen by the caller.
        /// </summary>
        public void UpdateTween(TweenTexture2D _tweenObject, int _accessor, float duration, Vector2 _targetPosition, TweenEquation _equation)
        {

            Tween.to(_tweenObject, _accessor, duration)
                  .ease(_equation)
                  .target(_targetPosition.X, _targetPosition.Y)
                  .start(tweenManager);
        }

        /// <summary>
        /// Toggles sound between 0 and 1 and persists the new value; any other value falls through
        /// unchanged.
        /// </summary>
        public void SoundUpdate()
        {
            switch (settingArray[0])
            {
                case 1:
                    {
                        UpdateInfo((int)FieldEnum.Sound, Convert.ToString(0));
                        settingArray[0] = 0;
                    }
                    break;
                case 0:
                    {
                        UpdateInfo((int)FieldEnum.Sound, Convert.ToString(1));
                        settingArray[0] = 1;
                    }
                    break;
            }
        }

        /// <summary>
        /// Same toggle for music. Switching to 1 (off) also stops playing music and sounds;
        /// switching back on does not restart anything here.
        /// </summary>
        public void MusicUpdate()
        {
            switch (settingArray[1])
            {
                case 1:
                    {
                        UpdateInfo((int)FieldEnum.Music, Convert.ToString(0));
                        settingArray[1] = 0;
                    }
                    break;
                case 0:
                    {
                        UpdateInfo((int)FieldEnum.Music, Convert.ToString(1));
                        settingArray[1] = 1;
                        AudioManager.StopMusic();
                        AudioManager.StopSounds();
                    }
                    break;
            }
        }

        /// <summary>
        /// Hint-hand animation, reset to scale 0.5 first. For rotate blocks it pulses between 0.5
        /// and 0.3 with yoyo repeats, 1 s per leg, 100 repeats. Otherwise it makes a 1 s move to
        /// target followed by a 1 s rotation/scale-down tween, with the pair repeated 100 times.
        /// </summary>
        public void UpdateHand(TweenTexture2D _tweenObject, Vector2 target, bool isRotateBolck = false)
        {
            _tweenObject.setScale(0.5f, 0.5f);
            if (isRotateBolck)
            {
                Tween.to(_tweenObject, SpriteAccessor.SCALE, 1f)
                     .target(0.3f, 0.3f)
                     .ease(TweenEquations.easeNone)
                     .Delay(0)
                     .repeatYoyo(100, 0f)
                     .start(tweenManager);
            }
            else
            {
                Timeline.createSequence()
                        .beginSequence()
                        .push(Tween.to(_tweenObject, SpriteAccessor.POSITION, 1f)
                        .target(target.X, target.Y).ease(TweenEquations.easeNone))
                        .push(Tween.to(_tweenObject, SpriteAccessor.ROTATION_WITH_SCALING_DOWN, 1f)
                        .target(0.1f, 0.1f).ease(TweenEquations.easeNone))
                        .end()
                         .Delay(0)
                        .repeat(100, 0f)
                        .start(tweenManager);
            }
        }

        /// <summary>
        /// Scales a block to _blockScale over duration, 0.1 s by default, after waiting _delay
        /// seconds.
        /// </summary>
        public void UpdateBlock(TweenTexture2D _tweenObject, Vector2 _blockScale, string _direction, float _delay, float duration = 0.1f)
        {
            Tween.to(_tweenObject, SpriteAccessor.SCALE, duration)
                 .target(_blockScale.X, _blockScale.Y)
                 .ease(TweenEquations.easeNone)
                 .Delay(_delay)
                 .start(tweenManager);
        }

        /// <summary>
        /// Moves to _target with a duration and ease picked by case: dialog boxes take 0.5 s with
        /// overshoot, bounce-backs 0.3 s with overshoot, and anything else 0.1 s linear. The dialog
        /// flag takes precedence over the bounce flag.
        /// </summary>
        public void UpdateBall(TweenTexture2D _tween, Vector2 _target, bool isBaunceBack = false, bool isDialogBox = false)
        {

            if (isDialogBox)
            {
                Tween.to(_tween, SpriteAccessor.POSITION, 0.5f).target(_target.X, _target.Y)
                     .ease(TweenEquations.easeOutBack)
                     .Delay(0)
                     .start(tweenManager);
            }
            else
            {
                if (isBaunceBack)
                {
                    Tween.to(_tween, SpriteAccessor.POSITION, 0.3f).target(_target.X, _target.Y)
                         .ease(TweenEquations.easeOutBack)
                         .Delay(0)
                         .start(tweenManager);
                }
                else
                {
                    Tween.to(_tween, SpriteAccessor.POSITION, 0.1f).target(_target.X, _target.Y)
                         .ease(TweenEquations.easeNone)
                         .Delay(0)
                         .start(tweenManager);
                }
            }

        }

        /// <summary>
        /// Absolute mode sets both values to TargetPosition with an overshoot ease and a random
        /// delay between 0 and 1 s, so objects started together appear staggered. Relative mode
        /// shifts only the first value by TargetPosition and the second by 0, linearly.
        /// </summary>
        public void UpdateTween(TweenTexture2D _tweenObject, int _accessor, float duration, float TargetPosition, bool isNotRelativeTarget = false)
        {

            if (isNotRelativeTarget)
            {
                Tween.to(_tweenObject, _accessor, duration)
                        .ease(TweenEquations.easeOutBack)
                        .target(TargetPosition, TargetPosition)
                        .Delay((float)GamesSelectScreen.ran.NextDouble()).start(tweenManager);
            }
            else
            {
                Tween.to(_tweenObject, _accessor, duration)
                .ease(TweenEquations.easeNone)
                .targetRelative(TargetPosition, 0).start(tweenManager);
            }

        }

        /// <summary>
        /// Pops from scale 0 to _finalScale in 0.1 s.
        /// </summary>
        public void UpdateStar(TweenTexture2D _tweenObject, Vector2 _finalScale)
        {
            _tweenObject.setScale(0, 0);
            Tween.to(_tweenObject, SpriteAccessor.SCALE, 0.1f)
                .target(_finalScale.X, _finalScale.Y)
                .ease(TweenEquations.easeNone)
                .Delay(0)
                .start(tweenManager);

        }

        protected override void UnloadContent()
        {
            base.UnloadContent();
        }

        /// <summary>
        /// Camera-space hit test of the last gesture against the back button rectangle.
        /// </summary>
        public bool IsClickBackKey(Rectangle _backButton)
        {
            if (checkPoints(_backButton))
                return true;

            return false;
        }


        /// <summary>
        /// Instance-facing alias of the static gameScreens list, so it is the same list for every
        /// ScreenManager.
        /// </summary>
        public List<GameScreen> screenList
        {
            get { return gameScreens; }
        }


        /// <summary>
        /// Makes ScreenInstance current for both update and draw. With isPreviousScreenFaded, the
        /// old drawable screen stays visible underneath as an overlay background. A screen gets
        /// LoadContent and Initialize only the first time it is added, while ReInitialize and
        /// SetAdRectangle run on every switch. Needs _ads from Initialize.
        /// </summary>
        public void setCurrentScreen(GameScreen ScreenInstance, bool isPreviousScreenFaded = false, bool isWordListAlwaysUpdates = false)
        {

            if (isPreviousScreenFaded)
                fadedGameScreen = drawableGameScreen;
            else
                fadedGameScreen = null;

            if (!screenList.Contains(ScreenInstance))
            {
                screenList.Add(ScreenInstance);
                // screenManager is assigned before LoadContent so the screen can reach shared
                // content and fonts while loading.
                ScreenInstance.screenManager = this;
                ScreenInstance.LoadContent();
                // Initialize runs with updateableGameScreen already pointing at the new screen, so
                // code that reads the static current screen during Initialize sees it.
                updateableGameScreen = ScreenInstance;
                updateableGameScreen.Initialize();
            }


            updateableGameScreen = ScreenInstance;
            drawableGameScreen = updateableGameScreen;

            updateableGameScreen.myGestureType = drawableGameScreen.myGestureType;

            updateableGameScreen.ReInitialize();
            updateableGameScreen.SetAdRectangle();



            isScreenChange = true;

            Do_full_screen();

            _ads.UpdateAds(updateableGameScreen.isTopAddAvailable,updateableGameScreen.isBottomAddAvailable);

        }



        /// <summary>
        /// Closes an overlay by making the faded screen current again and drawing it alone. Unlike
        /// setCurrentScreen, it does not call ReInitialize, and it does nothing when no overlay is
        /// open.
        /// </summary>
        public void swapScreen()
        {

            if (fadedGameScreen != null)
            {
                updateableGameScreen = fadedGameScreen;

                updateableGameScreen.SetAdRectangle();
                updateableGameScreen.myGestureType = fadedGameScreen.myGestureType;
                drawableGameScreen = updateableGameScreen;
                fadedGameScreen = null;


                isScreenChange = true;

                _ads.UpdateAds(updateableGameScreen.isTopAddAvailable, updateableGameScreen.isBottomAddAvailable);
                Do_full_screen();

            }
        }


        /// <summary>
        /// Converts the last gesture from window pixels to virtual units through the camera, then
        /// rounds with Convert.ToInt32, which rounds halves to even (10.5 to 10, 11.5 to 12).
        /// Rectangle.Contains includes the left and top edges and excludes the right and bottom
        /// ones.
        /// </summary>
        public bool checkPoints(Rectangle rectangleName)
        {
            Vector2 localGesturePosition1 = _camera.ScreenToWorld(gesture1.Position);
            if (rectangleName.Contains(Convert.ToInt32(localGesturePosition1.X), Convert.ToInt32(localGesturePosition1.Y)))
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Tests tappingPos in raw window coordinates without the camera transform, so it lines up
        /// with virtual-unit rectangles only when the window matches the virtual size.
        /// </summary>
        public bool normal_checkPoints(Rectangle rectangleName, Vector2 tappingPos)
        {
            if (rectangleName.Contains(tappingPos.X, tappingPos.Y))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Raw-window test of the last gesture, rounded like checkPoints but not converted through
        /// the camera.
        /// </summary>
        public bool normal_checkPoints(Rectangle rectangleName)
        {
            if (rectangleName.Contains(Convert.ToInt32(gesture1.Position.X), Convert.ToInt32((gesture1.Position.Y))))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Box test in virtual units with strict comparisons, so all four edges count as outside.
        /// With corner (100, 100) and size 62, a touch at x 100 misses and one at x 100.5 hits.
        /// </summary>
        public bool checkPoints(Vector2 vectorName, int assets_Width, int assets_height)
        {
            Vector2 localGesturePosition1 = _camera.ScreenToWorld(gesture1.Position);
            if ((localGesturePosition1.X > vectorName.X && localGesturePosition1.X < vectorName.X + assets_Width) &&
               ((localGesturePosition1.Y > vectorName.Y && localGesturePosition1.Y < vectorName.Y + assets_height)))
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Like checkPoints(Rectangle), but for a position given by the caller and without
        /// rounding.
        /// </summary>
        public bool checkPoints(Rectangle rectangleName, Vector2 tappingPos)
        {
            Vector2 localGesturePosition1 = _camera.ScreenToWorld(tappingPos);
            if (rectangleName.Contains(localGesturePosition1.X, localGesturePosition1.Y))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Same as normal_checkPoints with a position: no camera conversion.
        /// </summary>
        public bool checkPointsDirect(Rectangle rectangleName, Vector2 tappingPos)
        {
            if (rectangleName.Contains(tappingPos.X, tappingPos.Y))
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Backing value for Rectangle(), reused the same way as vect.
        /// </summary>
        private static Rectangle rect = new Rectangle(0, 0, 0, 0);

        /// <summary>
        /// Returns a copy of the shared rectangle; being static, it works without an instance.
        /// </summary>
        public static Rectangle Rectangle(int x, int y, int width, int height)
        {
            rect.X = x;
            rect.Y = y;
            rect.Width = width;
            rect.Height = height;
            return rect;
        }

        /// <summary>
        /// Darkens the whole viewport with black at an alpha of fading_percentage / 100, so 40
        /// gives 0.4. It opens its own batch without the camera, so it must be called outside
        /// BeginSpriteBatch/End.
        /// </summary>
        public void fade(float fading_percentage)
        {
            spriteBatch.Begin();
            spriteBatch.Draw(blank, fadedRect, Color.Black * (fading_percentage / 100));
            spriteBatch.End();
        }


        //-------------------------------------------CLICK ADD BOTTOM -------------------------//

        public bool isClickOnAdd()
        {
            // Only screens that show a server ad react. A hit inside adProviderRectangle opens the
            // ad's click URL only if some installed activity can handle it. It still returns true
            // when the URL is empty, so the tap is consumed, and it returns false if opening
            // throws.
            if (updateableGameScreen.isServerAddAvailable)
            {
                if (checkPoints(adProviderRectangle))
                {
                    try
                    {                        
                        if (_bannerAd.CLickURL != null && _bannerAd.CLickURL != "")
                        {
                            Android.Net.Uri uri = Android.Net.Uri.Parse(_bannerAd.CLickURL);
                            Intent intent = new Intent(Intent.ActionView, uri);
                            if (Shared.Activity1._instance.PackageManager.QueryIntentActivities(intent, 0).Count > 0)
                            {
                                Shared.Activity1._instance.StartActivity(intent);
                            }
                        }
                        return true;
                    }
                    catch
                    {
                        
                    }
                }
                return false;
            }            

            return false;
        }

        /// <summary>
        /// The splash screen ignores back, the game select screen asks whether to exit, and every
        /// other screen steps back through Fill_back.
        /// </summary>
        public void onBackKey()
        {
            if (updateableGameScreen != SplashScreen.Instance) 
            {

                if (updateableGameScreen == GamesSelectScreen.Instance)
                {

                    ShowExitDialog();
                }
                else {

                    Fill_back();
                }
            }
        }


        /// <summary>
        /// The castle page goes to game select, the level page goes to the castle page, and the
        /// game summary state clears its flag and returns to the level page. The level page test
        /// comes first, so the flag is left as is there. Any other screen opens MessageBox over
        /// itself, or, if an overlay is already open, swapScreen closes it.
        /// </summary>
        void Fill_back() { 
            
            if (updateableGameScreen == CastlePage.Instance)
            {
                Go_to_game_select_screen();
            }
            else if(updateableGameScreen ==LevelPage.Instance || CastlePage.isGameSummaryPage)
            {
                if(updateableGameScreen == LevelPage.Instance)
                {
                    setCurrentScreen(CastlePage.Instance);
                }
                else if(CastlePage.isGameSummaryPage) {
                    CastlePage.isGameSummaryPage = false;
                    setCurrentScreen(LevelPage.Instance);
                }

            }
            else
            {
                if (fadedGameScreen == null)
                    setCurrentScreen(MessageBox.Instance, true);
                else
                    swapScreen();
            }

        }

        public void Go_to_game_select_screen() {
            setCurrentScreen(GamesSelectScreen.Instance);
        }

        /// <summary>
        /// Yes sends the task to the background instead of finishing the activity; No restores
        /// immersive mode. The dialog is non-cancelable and shown on the UI thread.
        /// </summary>
        public void ShowExitDialog() {

            Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(Shared.Activity1._instance);

            alert.SetTitle("Do you want to exit ?");

            alert.SetPositiveButton("Yes", (senderAlert, args) =>
            {                
                _activiy.MoveTaskToBack(true);
            });

            alert.SetNegativeButton("No", (senderAlert, args) =>
            {
                Do_full_screen();
            });

            //run the alert in UI thread to display in the screen
            alert.SetCancelable(false);
            alert.SetOnCancelListener(_activiy);
            _activiy.RunOnUiThread(() =>
            {
                alert.Show();
            });
        }

        /// <summary>
        /// ORs the immersive-sticky, hide-navigation, fullscreen and low-profile flags into the
        /// current decor visibility, keeping any flags already set. Dialog buttons, ad callbacks
        /// and screen switches call it to hide the system bars again.
        /// </summary>
        public void Do_full_screen() {

            var uiOptions = (int)_activiy.Window.DecorView.SystemUiVisibility;
            uiOptions |= (int)SystemUiFlags.HideNavigation;
            uiOptions |= (int)SystemUiFlags.ImmersiveSticky;
            uiOptions |= (int)SystemUiFlags.Fullscreen;
            uiOptions |= (int)SystemUiFlags.LowProfile;
            _activiy.Window.DecorView.SystemUiVisibility = (StatusBarVisibility)uiOptions;


            
        }

   }
}
