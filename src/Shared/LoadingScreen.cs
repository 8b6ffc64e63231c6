/*
 * Rebuilds the shared sprite table on a worker thread while showing a loading image, then moves to
 * CastlePage. ReInitialize clears ScreenManager._sprites, resets progress_value and starts the
 * thread. The thread reads three sprite-sheet plists, loads gameplay and castle assets, and then
 * sets progress_value to 100. Update polls that value each frame and switches screens once it
 * reaches 100.
 */
using System;
using System.Linq;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using SpriteReader;


namespace Shared
{
    class LoadingScreen : GameScreen
    {
        public static int game_index;
        /// <summary>
        /// Written by the loading thread and read by Update; only reaching 100 matters, the earlier
        /// per-sheet increments just count sheets.
        /// </summary>
        public static int progress_value;
        private Texture2D background;

        private static LoadingScreen _instance;
        public static LoadingScreen Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new LoadingScreen();

                }
                return _instance;
            }
        }

        public LoadingScreen() 
        {
            isBottomAddAvailable = true;
            isServerAddAvailable = false;
            isTopAddAvailable = false;
        }
 
 
        public override void LoadContent()
        {
            background = LoadAsset<Texture2D>("loading");
      
            base.LoadContent();
        }
 
        public override void ReInitialize()
        {
            // Reset here so that on a later visit Update does not leave at once on the 100 left by
            // the previous load.
            ScreenManager._sprites.Clear();
            progress_value = 0;
            LoadAssetOnBackgroundThread();
 
            base.ReInitialize();
        }
 
        public override void Update(GameTime gameTime)
        {
            // Checked every frame, so the switch happens on the first Update after the thread sets
            // 100.
            if (progress_value >= 100)
            {
                SetSelectedGame();
            }
 
            base.Update(gameTime);
        }
 
        private void SetSelectedGame()
        {
            screenManager.setCurrentScreen(CastlePage.Instance,false,false);
        }
 
        public override void Draw(GameTime gameTime)
        {
            // Uses only GamesSelectScreen textures and this screen's own background, no entries of
            // the sprite table being rebuilt.
            spriteBatch.Draw(GamesSelectScreen.Instance.back_ground, new Vector2(0, 0), Color.White);
            spriteBatch.Draw(GamesSelectScreen.Instance.title, new Vector2(Device_Width/2, 280), null, Color.White, 0f, new Vector2(GamesSelectScreen.Instance.title.Width/2, GamesSelectScreen.Instance.title.Height/2), .75f, SpriteEffects.None, 0);
            spriteBatch.Draw(background, new Vector2(Device_Width / 2 + 10, 512), null,Color.White, 0f, new Vector2(background.Width / 2, background.Height / 2), .75f, SpriteEffects.None, 0);
           
 
            base.Draw(gameTime);
        }
 
       
        private void LoadAssetOnBackgroundThread()
        {
            // The thread is started and never joined; its only sign of completion is
            // progress_value.
            Thread thread = new Thread(new ThreadStart(() => { LoadGame(); }));
            thread.Start();
        }
 
        private void LoadGame()
        {
            Load_Flow();

        }

        /// <summary>
        /// The three sheets fill the sprite table before the gameplay and castle assets load, and
        /// progress_value becomes 100 only after every call here returns.
        /// </summary>
        private void Load_Flow()
        {
            LoadSpriteXML("main_game");
            LoadSpriteXML("flow");
            LoadSpriteXML("all_images");

            Flow.GamePlay.Instance.screenManager = this.screenManager;
            Flow.GamePlay.Instance.LoadAssetOnThread();

            CastlePage.Instance.LoadImages();

            progress_value = 100;
        }


        private void LoadXMLFilesOld(string xml_file)
        {
            string[] file_names = { xml_file + ".xml" };
            PList dictTemp = new PList();

            for (int i = 0; i < file_names.Length; i++)
            {
                progress_value++;
                PList mainDict = new PList();
                mainDict.Load(screenManager.xml_folder + file_names[i]);
                dictTemp = (PList)mainDict["frames"];
                foreach (var imgItem in dictTemp)
                {
                    string name = imgItem.Key.Replace(".png", "");
                    PList plist_file = (PList)dictTemp[imgItem.Key];
                    string frame = (string)plist_file["frame"];
                    var rotated = (bool)plist_file["rotated"];
                    ScreenManager._sprites.Add(name, new SpriteFrame(frame, rotated, false));
                }
            }
        }

        private void LoadXMLFiles()
        {
            string[] file_names = { "Buttons.xml", "blocksImage.xml", "levelPage.xml", "images.xml", "balls.xml" };

            PList dictTemp = new PList();

            for (int i = 0; i < file_names.Length; i++)
            {
                progress_value++;
                PList mainDict = new PList();
                mainDict.Load(screenManager.xml_folder + file_names[i]);
                dictTemp = (PList)mainDict["frames"];

                foreach (var imgItem in dictTemp)
                {
                    string name = imgItem.Key.Replace(".png", "");
                    PList plist_file = (PList)dictTemp[imgItem.Key];
                    string frame = (string)plist_file["frame"];
                    var rotated = (bool)plist_file["rotated"];
                    ScreenManager._sprites.Add(name, new SpriteFrame(frame, rotated, false));
                }
            }
        }

        /// <summary>
        /// Loads xml_folder + file_name + ".xml" as a plist and adds one SpriteFrame per entry
        /// under "frames", built from its textureRect and textureRotated. The name is the key with
        /// ".jpg" removed if it contains one, otherwise ".png", so back_button.png becomes
        /// back_button.
        /// </summary>
        private void LoadSpriteXML(string file_name)
        {
            string[] file_names = { file_name + ".xml" };

            PList dictTemp = new PList();

            for (int i = 0; i < file_names.Length; i++)
            {
                // One step per sheet, so Load_Flow's three calls bring the value to 3 before it is
                // set to 100.
                progress_value++;
                PList mainDict = new PList();
                mainDict.Load(screenManager.xml_folder + file_names[i]);
                dictTemp = (PList)mainDict["frames"];

                string name = "";

                foreach (var imgItem in dictTemp)
                {
                    if (imgItem.Key.Contains(".jpg"))
                    {
                        name = imgItem.Key.Replace(".jpg", "");
                    }
                    else
                    {
                        name = imgItem.Key.Replace(".png", "");
                    }
                    PList plist_file = (PList)dictTemp[imgItem.Key];
                    string frame = (string)plist_file["textureRect"];
                    var rotated = (bool)plist_file["textureRotated"];
                    ScreenManager._sprites.Add(name, new SpriteFrame(frame, rotated, false));
                }
            }
        }
    }
}
