/*
 * Runs the game's main menu screen. It loads menu textures and, when asked, assets that
 * ScreenManager shares. It parses a sprite-sheet plist into ScreenManager._sprites and rebuilds
 * the package list and shared values from the database. Each frame it reads taps and vertical
 * drags, and draws the background, title, play button, the bottom button row and the coin total.
 * Update and Draw look up sprite frames by name in ScreenManager._sprites, so Initialize must have
 * filled that table first. A tapped button sets clicked_button_number, which tells Draw which
 * single button to draw at clicked_button's animated scale.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using MonoGame.Extended;
using MonoGame.Extended.BitmapFonts;
using MonoGame.Extended.Screens;

using Microsoft.Xna.Framework.Input.Touch;
namespace Shared
{
    /// <summary>
    /// Main menu screen; code elsewhere can reach one shared instance through Instance, while the
    /// public constructor still allows separate instances.
    /// </summary>
    class GamesSelectScreen : GameScreen
    {
         public static Random ran = new Random();
        /// <summary>
        /// Vertical offset that Update steps by 5 per frame and that drag gestures move;
        /// ReInitialize resets it to 0.
        /// </summary>
        private float gesture_y = 0;

        private static GamesSelectScreen _instance;
        /// <summary>
        /// Upper limit for gesture_y, set to 315 in ReInitialize; until then it holds the float
        /// default 0.
        /// </summary>
        private float down_boundary;

        /// <summary>
        /// Creates the instance on the first read and returns that same object on every later read.
        /// </summary>
        public static GamesSelectScreen Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GamesSelectScreen();
                }
                return _instance;
            }
        }



        /// <summary>
        /// Atlas texture for the bottom buttons and the coin icon; source rectangles come from
        /// ScreenManager._sprites.
        /// </summary>
        public Texture2D sprite_sheet;
        public Texture2D back_ground;
        public Texture2D title;
        /// <summary>
        /// When true, the next LoadContent also loads ScreenManager's shared fonts, textures and
        /// click sound, then clears the flag, so those assets load once each time it is set.
        /// </summary>
        public static bool is_load_screenmanger_content = false;
        /// <summary>
        /// Set by GetNewInfo when the database holds exactly two shared records; while true,
        /// vertical drags are ignored in Update.
        /// </summary>
        public static bool is_new_game_draw = false;

        /// <summary>
        /// Play button texture, drawn centred below the middle of the screen.
        /// </summary>
        Texture2D button;
        public Texture2D top;
        public Texture2D bottom;

        /// <summary>
        /// Per-game progress keyed by game name; AddInfoTolist only updates entries already present
        /// and never adds one.
        /// </summary>
        public Dictionary<string, GameInfo> game_information = new Dictionary<string,GameInfo>();
        /// <summary>
        /// Turns on only the bottom ad slot and asks for tap and vertical-drag gestures, the two
        /// kinds Update handles.
        /// </summary>
        public GamesSelectScreen()
            : base()
        {
           isBottomAddAvailable = true;
          isServerAddAvailable = false;
          isTopAddAvailable = false;
          this.myGestureType = GestureType.Tap | GestureType.VerticalDrag;
        }

        public override void LoadContent()
        {

            if (is_load_screenmanger_content == true)
            {
                // These assets live on ScreenManager so other screens can use them, which is why
                // they load only when the static flag asks for it.
                ScreenManager.GameFont = LoadAsset<SpriteFont>("gamefont");
                ScreenManager.ArialFont = LoadAsset<SpriteFont>("Arial");
                screenManager.blank = LoadAsset<Texture2D>("blank");
                screenManager.coin_back = LoadAsset<Texture2D>("coin_back");
                screenManager.coin = LoadAsset<Texture2D>("coin");
                screenManager.add_button = LoadAsset<Texture2D>("add_button");
                screenManager.click = LoadAsset<SoundEffect>("btn").CreateInstance();
                ScreenManager.shop_font = LoadAsset<BitmapFont>("shop");
                
            }
            is_load_screenmanger_content = false;

            sprite_sheet = LoadAsset<Texture2D>("main_game");
            back_ground = LoadAsset<Texture2D>("background");
            title = LoadAsset<Texture2D>("game_title");
            button = LoadAsset<Texture2D>("play");
            top = LoadAsset<Texture2D>("top_main");
            bottom = LoadAsset<Texture2D>("bottom_main");
          
           // Fills slots 0 to 4 of the shared button array along one row at y 690, at scale 0.65,
           // and replaces whatever another screen left there.
           screenManager._button[0] = new CustomButton("back_button", 0.65f, new Vector2(40, 690));
            screenManager._button[1] = new CustomButton("pre_level", 0.65f, new Vector2(170, 690));
            screenManager._button[2] = new CustomButton("game_retry", 0.65f, new Vector2(240, 690));
            screenManager._button[3] = new CustomButton("next_level", 0.65f, new Vector2(310, 690));
            screenManager._button[4] = new CustomButton("skip", 0.65f, new Vector2(440, 690));
           
            // Base loading runs after this screen's own assets are assigned.
            base.LoadContent();
            
        }

        /// <summary>
        /// Loads the plist file at xml_folder plus the name plus ".xml" and registers every entry
        /// under its "frames" dictionary as a sprite frame. The entry key with ".jpg" or ".png"
        /// removed becomes the lookup name, e.g. "coin.png" becomes "coin", which Draw later uses.
        /// The frame keeps its "textureRect" string and "textureRotated" flag.
        /// </summary>
        private void LoadSpriteXML(string file_name)
        {
            
            // One-element array, so the loop below runs once for the given file.
            string[] strs = { file_name + ".xml" };

            SpriteReader.PList PlistInnerList = new SpriteReader.PList();
            for (int i = 0; i < strs.Length; i++)
            {
                SpriteReader.PList XML = new SpriteReader.PList();
                XML.Load(screenManager.xml_folder + strs[i]);

                PlistInnerList = (SpriteReader.PList)XML["frames"];

                foreach (KeyValuePair<string, object> elem in PlistInnerList)
                {

                    string name = "";
                    // A key containing ".jpg" loses only that suffix; any other key has ".png"
                    // removed, and a key with neither suffix is kept unchanged.
                    if (elem.Key.Contains(".jpg"))
                    {
                        name = elem.Key.Replace(".jpg", "");
                    }
                    else
                    {
                        name = elem.Key.Replace(".png", "");
                    }
                    // Each frame entry is itself a nested dictionary holding the rectangle and
                    // rotation values read below.
                    SpriteReader.PList plistInnter = (SpriteReader.PList)PlistInnerList[elem.Key];


                    string frame = (string)plistInnter["textureRect"];


                    bool rotated = (bool)plistInnter["textureRotated"];

                    ScreenManager._sprites.Add(name, new SpriteReader.SpriteFrame(frame, rotated, false));

                }
            }
        }

        /// <summary>
        /// Resets the tap animation helper, loads the sprite table if it is still empty, then
        /// rebuilds package and shared-value data from the database before base setup runs.
        /// </summary>
        public override void Initialize()
        {
            
             clicked_button = new CustomButton("", 0f);
            // The empty check stops a second Initialize from adding the same sprite names again.
            if (ScreenManager._sprites.Count == 0)
            {
                
                this.LoadSpriteXML("main_game");
            }

           
            GetPackageInfo();
            GetGameInfo();
            base.Initialize();
        }

        /// <summary>
        /// Rebuilds CastlePage's package list from database rows, ordered by the fixed name list
        /// rather than by row order. For each listed name, the first row with that exact
        /// PackageName becomes a PackageInfo. It carries an asset key made by lowercasing and
        /// replacing spaces with underscores ("Size 5 Mania" becomes "size_5_mania") and the name
        /// of the next listed package. Rows with unlisted names are dropped.
        /// </summary>
        private void GetPackageInfo()
        {
            CastlePage.Instance.packages.Clear();

            DatabaseHelperClass databaseHelper = new DatabaseHelperClass();
            IList<tblPackageInfo> _packages = databaseHelper.ReadPackageInformation();
            // Fixed display order; an entry's "next package" is the following entry here, even if
            // that package has no database row.
            string[] pos_packages = { "Regular", "Size 5 Mania", "Size 6 Mania", "Size 7 Mania", "Size 8 Mania", "Size 9 Mania","Regular 2"};
         // With no rows the list stays empty, but the unlock pass below still runs over it.
         if (_packages.Count > 0)
          {
           for (int j = 0; j < pos_packages.Length; j++)
           {
            for (int i = 0; i < _packages.Count; i++)
            {
             if (pos_packages[j] == _packages[i].PackageName)
             {
            // The last name, "Regular 2", gets an empty string as its next package.
            CastlePage.Instance.packages.Add(new PackageInfo(_packages[i].Id,pos_packages[j],pos_packages[j].ToLower().Replace(' ', '_'), _packages[i].TotalLevels, _packages[i].OpenedLevels, _packages[i].IsOpen,_packages[i].PackagePrice,(j+1<pos_packages.Length)?pos_packages[j+1]:""));
                 // Stops at the first matching row, so a duplicated package name adds only one
                 // entry.
                 break;
             }
            }

           }
          }
          
        // Runs only after the whole list is built, since unlocking works across packages in list
        // order.
        OpenPackageAccordingToLevels();
        }

        /// <summary>
        /// Calls UnlockNextPackage(false) on each package, front to back in the order
        /// GetPackageInfo built.
        /// </summary>
        private void OpenPackageAccordingToLevels()
        {
          
            for (int i = 0; i < CastlePage.Instance.packages.Count; i++)
            {
                CastlePage.Instance.packages[i].UnlockNextPackage(false);
            }
        }

        private void GetGameInfo()
        {
            DatabaseHelperClass databaseHelper = new DatabaseHelperClass();
            GetNewInfo();
          
          
            
        }

       
        /// <summary>
        /// Replaces screenManager.shared_values with the Name to Value pairs read from the
        /// database, in row order.
        /// </summary>
        private void GetNewInfo()
        {
            screenManager.shared_values.Clear();
            DatabaseHelperClass databaseHelper = new DatabaseHelperClass();
            IList<tblNewInfo> _sharedInfo = databaseHelper.ReadNewInformation();
            if (_sharedInfo.Count > 0)
            {
                for (int i = 0; i < _sharedInfo.Count; i++)
                {
                    screenManager.shared_values.Add(_sharedInfo[i].Name, _sharedInfo[i].Value);
                }
                
            }

            // Exactly two records is treated as the first-run state. The static draw flag is
            // raised and a "new_game" record with value "false" is stored.
            if (_sharedInfo.Count == 2)
            {
                is_new_game_draw = true;
                databaseHelper.Insert(new tblNewInfo("new_game", "false"));
            }
        }


        /// <summary>
        /// Parses the level and star strings with Convert.ToInt32, which throws on non-numeric text
        /// and gives 0 for null. Unknown game names are ignored.
        /// </summary>
        private void AddInfoTolist(string gameName,string clearedLevel,string earnedStars)
        {
            if (this.game_information.ContainsKey(gameName))
            {
                this.game_information[gameName].clearedLevels = Convert.ToInt32(clearedLevel);
                this.game_information[gameName].earned_stars = Convert.ToInt32(earnedStars);
                this.game_information[gameName].is_set = true;
            }
        }
        /// <summary>
        /// Runs each time the screen is shown again. It clears the chosen game index, puts
        /// gesture_y back to 0 and sets its limit to 315, and sets clicked_button_number to -1 so
        /// every button draws at rest. It also hides the jumbo ad.
        /// </summary>
        public override void ReInitialize()
        {

            LoadingScreen.game_index = -1;
            gesture_y = 0;
            down_boundary = 315;
            clicked_button_number = -1;
            screenManager._ads.HideAdsJumbo();
            base.ReInitialize();
        }


        /// <summary>
        /// Shows a non-cancelable Android dialog about a new version. "Update Now" opens the store
        /// page for this app's package; "May be later" restores full-screen mode.
        /// </summary>
        private void NewVersionPopUp()
        {
            Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(Activity1._instance);
            alert.SetTitle("Update Available");
            alert.SetMessage("We recommend you to update the game to the latest version for getting new levels and features.");


            alert.SetPositiveButton("Update Now", (senderAlert, args) =>
            {

                // Builds a market URI from the running app's own package name.
                Android.Net.Uri uri = Android.Net.Uri.Parse("market://details?id=" + Activity1._instance.ApplicationContext.PackageName);
                Android.Content.Intent goToMarket = new Android.Content.Intent(Android.Content.Intent.ActionView, uri);
                // Starts the store activity only if some installed activity can handle the intent;
                // otherwise the tap does nothing.
                if (Activity1._instance.PackageManager.QueryIntentActivities(goToMarket, 0).Count > 0)
                {
                    Activity1._instance.StartActivity(goToMarket);
                }
            });
            alert.SetCancelable(false);
            alert.SetNegativeButton("May be later", (senderAlert, args) =>
            {
                screenManager.Do_full_screen();
            });
            // Android dialogs must be shown on the UI thread, while Update runs on the game loop.
            screenManager._activiy.RunOnUiThread(() =>
            {
                alert.Show();
            });
        }
        public override void Update(GameTime gameTime)
        {
            
            // The flag is cleared before the dialog is raised, so the prompt appears once per time
            // the flag is set.
            if (ScreenManager.isNewVersionAvailable == true)
            {
                ScreenManager.isNewVersionAvailable = false;
                NewVersionPopUp();
            }
            // Moves gesture_y up by 5 without passing down_boundary; the block after
            // clicked_button.Update then moves it down by 5 without going below 0. With a boundary
            // of 315, a value of 0 becomes 5 and then 0 again, and 312 becomes 315 and then 310.
            if (gesture_y < down_boundary)
            {
                if ((gesture_y + 5) < down_boundary)
                {
                    gesture_y = gesture_y + 5;
                }
                else
                {
                    gesture_y = down_boundary;
                }

            }

            // Advances the tap scale animation that Draw reads through GetScale.
            clicked_button.Update();
            if (gesture_y > 0)
            {
                if (gesture_y - 5 > 0)
                {
                    gesture_y = gesture_y - 5;
                }
                else
                {
                    gesture_y = 0;
                }
            }
            
            // Reads queued gestures until none remain or a button is hit; break leaves the rest
            // queued for the next frame.
            while (TouchPanel.IsGestureAvailable)
            {
                gesture = TouchPanel.ReadGesture();

                if (gesture.GestureType == GestureType.Tap)
                {

                    // Play area is a fixed 160 by 160 rectangle at (160, 420). The rectangles are
                    // tested in this order and the first hit wins.
                    if (screenManager.checkPoints(new Rectangle(160, 420, 160, 160)))
                    {

                        screenManager.Click();
                        // The number chosen here is the case Draw switches on to animate this
                        // button.
                        clicked_button_number = 1;
                       
                        clicked_button.SetImage("play", 0.75f);
                        // Hands the action to CustomButton, whose Click call receives the task
                        // value to run.
                        clicked_button.Click((int)ClickTask.GamePlay, false, true);
                        break;
                  
                    }
                    else if (screenManager.checkPoints(new Rectangle(7,
                           650, ScreenManager._sprites["setting_main"]._source.Width,
                ScreenManager._sprites["setting_main"]._source.Height)))
                    {
                        
                        screenManager.Click();
                        clicked_button_number = 2;
                        clicked_button.SetImage("setting",1f);
                        clicked_button.Click((int)ClickTask.Settings, false, true);
                        break;
                        
                    }

                    else if (AdManager.is_enable_ads && screenManager.checkPoints(new Rectangle((Device_Width - ScreenManager._sprites["remove_ads_button"]._source.Width) / 2,
                         650, ScreenManager._sprites["remove_ads_button"]._source.Width,
                ScreenManager._sprites["remove_ads_button"]._source.Height)))
                    {

                        screenManager.Click();
                        clicked_button_number = 3;
                        clicked_button.SetImage("remove_ads", 1f);
                        clicked_button.Click((int)ClickTask.RemoveAddsTask, false, true);
                        break;

                    }
                    else if (screenManager.checkPoints(new Rectangle((Device_Width) - 7 - ScreenManager._sprites["buy_button"]._source.Width, 
                        650, ScreenManager._sprites["buy_button"]._source.Width,
                        ScreenManager._sprites["buy_button"]._source.Height)))
                    {
            
                        screenManager.Click();
                        clicked_button_number = 4;
                        clicked_button.SetImage("buy", 1f);
                        clicked_button.Click((int)ClickTask.BuyCoinsScreen, false, true);
                        break;
                       
                    }
                       
                        
                    
                }
                else if (gesture.GestureType == GestureType.VerticalDrag &&  is_new_game_draw == false)
                {
                    // Adds the drag delta, then clamps twice. With a boundary of 315, the first
                    // clamp caps the value at 30 and the second lifts anything under 285 back to
                    // 285. Any drag therefore leaves gesture_y at 285.
                    gesture_y = gesture_y + gesture.Delta.Y;
                    if (gesture_y > 30)
                    {
                        gesture_y = 30;
                    }
                    if (gesture_y < down_boundary - 30)
                    {
                        gesture_y = down_boundary - 30;
                    }
                }

            }

            base.Update(gameTime);
        }
        /// <summary>
        /// Draws, in order, the background, the title at 0.75 scale centred at (Device_Width/2,
        /// 280), the play button, the bottom buttons and the coin total. Base drawing runs last.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {

             spriteBatch.Draw(back_ground, new Vector2(0,0), Color.White);
            
            spriteBatch.Draw(title, new Vector2(Device_Width / 2, 280),
                  null, Color.White, 0f, new Vector2(title.Width/2, title.Height/2), 0.75f, SpriteEffects.None, 0);
            // Only a tapped play button uses the animated scale; otherwise it stays at 0.75.
            if (clicked_button_number == 1)
            {
                spriteBatch.Draw(button, new Vector2(Device_Width / 2, Device_Height / 2 + 100),
                  null, Color.White, 0f, new Vector2(button.Width / 2, button.Height / 2), clicked_button.GetScale(), SpriteEffects.None, 0);
            }
            else
            {
                spriteBatch.Draw(button, new Vector2(Device_Width / 2, Device_Height / 2 + 100),
                  null, Color.White, 0f, new Vector2(button.Width / 2, button.Height / 2), 0.75f, SpriteEffects.None, 0);
            }

        // Coin text width times the 0.6 scale it is drawn with, so the icon and number shift left
        // as the total grows. For a measured width of 100, the offset is 60, the icon is centred
        // at Device_Width minus 95 and the text starts at Device_Width minus 75.
        float offsetCoinX = 0.6f*ScreenManager.shop_font.MeasureString(screenManager.TotalCoins.ToString() ?? "").Width;
        // Each case draws all three bottom buttons. Only the one matching clicked_button_number
        // uses clicked_button.GetScale(); the rest use 1. The default case covers -1 and the play
        // button's 1.
        switch (clicked_button_number)
            {
                case 2:
                   // Positions are the hit-box top-left plus half the sprite size, drawn with the
                   // sprite's centre as origin, so each button scales about its own centre inside
                   // its tap rectangle.
                   spriteBatch.Draw(sprite_sheet, new Vector2(7 + ScreenManager._sprites["setting_main"]._source.Width / 2,
                     650 +
             ScreenManager._sprites["setting_main"]._source.Height / 2), ScreenManager._sprites["setting_main"]._source, Color.White,
             0f, ScreenManager._sprites["setting_main"].center, clicked_button.GetScale(), SpriteEffects.None, 0);
                    spriteBatch.Draw(sprite_sheet, new Vector2((Device_Width) - 7 -
             ScreenManager._sprites["buy_button"]._source.Width +
             ScreenManager._sprites["buy_button"]._source.Width / 2,
              650 +
             ScreenManager._sprites["buy_button"]._source.Height / 2), ScreenManager._sprites["buy_button"]._source, Color.White,
             0f, ScreenManager._sprites["buy_button"].center, 1f, SpriteEffects.None, 0);
                    if (AdManager.is_enable_ads)
                    {
                        spriteBatch.Draw(sprite_sheet, new Vector2((Device_Width - ScreenManager._sprites["remove_ads_button"]._source.Width) / 2 +
                ScreenManager._sprites["remove_ads_button"]._source.Width / 2,
                650 +
                ScreenManager._sprites["remove_ads_button"]._source.Height / 2), ScreenManager._sprites["remove_ads_button"]._source, Color.White,
                0f, ScreenManager._sprites["remove_ads_button"].center, 1f, SpriteEffects.None, 0);
                    }
                    break;
                case 3:
                      
                     spriteBatch.Draw(sprite_sheet, new Vector2(7 + ScreenManager._sprites["setting_main"]._source.Width / 2,
                      650 +
              ScreenManager._sprites["setting_main"]._source.Height / 2), ScreenManager._sprites["setting_main"]._source, Color.White,
              0f, ScreenManager._sprites["setting_main"].center, 1f, SpriteEffects.None, 0);
                    spriteBatch.Draw(sprite_sheet, new Vector2((Device_Width) - 7 -
             ScreenManager._sprites["buy_button"]._source.Width +
             ScreenManager._sprites["buy_button"]._source.Width / 2,
              650 +
             ScreenManager._sprites["buy_button"]._source.Height / 2), ScreenManager._sprites["buy_button"]._source, Color.White,
             0f, ScreenManager._sprites["buy_button"].center, 1f, SpriteEffects.None, 0);
                    if (AdManager.is_enable_ads)
                    {
                        spriteBatch.Draw(sprite_sheet, new Vector2((Device_Width - ScreenManager._sprites["remove_ads_button"]._source.Width) / 2 +
                ScreenManager._sprites["remove_ads_button"]._source.Width / 2,
                650 +
                ScreenManager._sprites["remove_ads_button"]._source.Height / 2), ScreenManager._sprites["remove_ads_button"]._source, Color.White,
                0f, ScreenManager._sprites["remove_ads_button"].center, clicked_button.GetScale(), SpriteEffects.None, 0);
                    }
                    break;
                case 4:
                    
                     spriteBatch.Draw(sprite_sheet, new Vector2(7 + ScreenManager._sprites["setting_main"]._source.Width / 2,
                       650 +
               ScreenManager._sprites["setting_main"]._source.Height / 2), ScreenManager._sprites["setting_main"]._source, Color.White,
               0f, ScreenManager._sprites["setting_main"].center, 1f, SpriteEffects.None, 0);
                    spriteBatch.Draw(sprite_sheet, new Vector2((Device_Width) - 7 -
             ScreenManager._sprites["buy_button"]._source.Width +
             ScreenManager._sprites["buy_button"]._source.Width / 2,
              650 +
             ScreenManager._sprites["buy_button"]._source.Height / 2), ScreenManager._sprites["buy_button"]._source, Color.White,
             0f, ScreenManager._sprites["buy_button"].center, clicked_button.GetScale(), SpriteEffects.None, 0);
                    if (AdManager.is_enable_ads)
                    {
                        spriteBatch.Draw(sprite_sheet, new Vector2((Device_Width - ScreenManager._sprites["remove_ads_button"]._source.Width) / 2 +
                ScreenManager._sprites["remove_ads_button"]._source.Width / 2,
                650 +
                ScreenManager._sprites["remove_ads_button"]._source.Height / 2), ScreenManager._sprites["remove_ads_button"]._source, Color.White,
                0f, ScreenManager._sprites["remove_ads_button"].center, 1f, SpriteEffects.None, 0);
                    }
                    break;
                default:
                    spriteBatch.Draw(sprite_sheet, new Vector2(7 + ScreenManager._sprites["setting_main"]._source.Width / 2,
                     650 +
             ScreenManager._sprites["setting_main"]._source.Height / 2), ScreenManager._sprites["setting_main"]._source, Color.White,
             0f, ScreenManager._sprites["setting_main"].center, 1f, SpriteEffects.None, 0);
                    spriteBatch.Draw(sprite_sheet, new Vector2((Device_Width) - 7 -
             ScreenManager._sprites["buy_button"]._source.Width +
             ScreenManager._sprites["buy_button"]._source.Width / 2,
              650 +
             ScreenManager._sprites["buy_button"]._source.Height / 2), ScreenManager._sprites["buy_button"]._source, Color.White,
             0f, ScreenManager._sprites["buy_button"].center, 1f, SpriteEffects.None, 0);
                    if (AdManager.is_enable_ads)
                    {
                        spriteBatch.Draw(sprite_sheet, new Vector2((Device_Width - ScreenManager._sprites["remove_ads_button"]._source.Width) / 2 +
                ScreenManager._sprites["remove_ads_button"]._source.Width / 2,
                650 +
                ScreenManager._sprites["remove_ads_button"]._source.Height / 2), ScreenManager._sprites["remove_ads_button"]._source, Color.White,
                0f, ScreenManager._sprites["remove_ads_button"].center, 1f, SpriteEffects.None, 0);
                    }
                    break;
            }
            

            
            // Coin icon drawn at 0.35 scale, left of the number, both placed from offsetCoinX.
            spriteBatch.Draw(sprite_sheet, new Vector2(Device_Width- offsetCoinX - 35, 50), ScreenManager._sprites["coin"]._source, Color.White, 
            0f, ScreenManager._sprites["coin"].center, 0.35f, SpriteEffects.None, 0f);
        spriteBatch.DrawString(ScreenManager.shop_font, screenManager.TotalCoins.ToString() ?? "", new Vector2(Device_Width - offsetCoinX - 15, 34), Color.White,
        0f, new Vector2(0, 0), 0.6f, SpriteEffects.None, 0f);
            base.Draw(gameTime);
        }

        internal void StoreMoves(int earned_stars)
        {
            
        }

        internal void UpdateLevel(int earned_stars)
        {
            
        }

    }
}
