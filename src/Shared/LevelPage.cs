/*
 * Shows the level-select grid for the package picked by selectedCastle: five pages of 6 by 5
 * buttons, 150 levels in all. Each button shows as locked, unlocked or current, with its stars,
 * and the screen also draws page dots, side arrows, a back button and the coin count. ReInitialize
 * reads the unlocked count from CastlePage and the best moves and stars from the database, and
 * UpdateMoves writes a new best result back. Each frame Update settles the page once a slide ends,
 * updateLevel consumes taps and flicks, and checkTapping turns a recorded tap into a level number
 * and fires its click. DrawLevel offsets all pages by the shared tween's X location, so a page
 * slide changes only that one value.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using MonoGame.Extended.BitmapFonts;

namespace Shared
{

    sealed class LevelPage : GameScreen
    {
        /// <summary>
        /// Private so the page is only created through Instance. Only the bottom ad slot is enabled
        /// here. The back button point (45, 77) is the sprite's center in Draw, and updateLevel
        /// builds its hit box from it.
        /// </summary>
        private LevelPage() 
        {        
            isBottomAddAvailable = true;
            isServerAddAvailable = false;
            isTopAddAvailable = false;

            back_button_position = new Vector2(45, 77);
        }

        /// <summary>
        /// Six rows by five columns gives 30 levels per page, so page p (1-based) starts after
        /// level (p - 1) * 30.
        /// </summary>
        private int NumberOfRow = 6;
        private int NumberOfColoumn = 5;

        /// <summary>
        /// Cell size in pixels; checkTapping uses the same width and height for each button's hit
        /// box.
        /// </summary>
        private int button_height = 70;
        private int button_width = 67;

        /// <summary>
        /// Five pages of 30 levels match the 150 slots of best_moves and stars.
        /// </summary>
        private int noOfPages = 5;

        private int xGapBetweenButtons = 5;
        private int yGapBetweenButtons = 10;

        /// <summary>
        /// xGap is the left margin that centers a row of buttons and is set in LoadContent; ygap is
        /// the fixed top of the first row.
        /// </summary>
        private int xGap;
        private int ygap = 175;

        /// <summary>
        /// 1-based page shown at rest; changed only by ReInitialize or when a slide settles in
        /// Update.
        /// </summary>
        private int currentPage = 1;

        private Vector2 levelButtonPosition;

        /// <summary>
        /// Screen point of the tap waiting for checkTapping while isTap is true.
        /// </summary>
        private Vector2 tappingPosition;

        /// <summary>
        /// Scale of the package name title, chosen per castle in ReInitialize; level numbers use
        /// Text_Scaling instead.
        /// </summary>
        private float Text_Scale;
        private Vector2 back_button_position;

        /// <summary>
        /// Best move count and star count per level, at index level - 1; a best_moves value of 0
        /// means no result is stored for that level.
        /// </summary>
        public int[] best_moves = new int[150];
        public int[] stars = new int[150];
        int[] starIndex = { 21, 23, 22, 24 };
        bool isTap;

        /// <summary>
        /// Number of the last level before the current page, e.g. 60 on page 3; checkTapping adds
        /// the tapped cell's place to it.
        /// </summary>
        int initialNumber_of_page = 0;
        int lengthOfInt;
        int levelNumber;

        int counter;
        public static Texture2D[] star = new Texture2D[2];
        string levelText;

        /// <summary>
        /// Highest unlocked level of the selected package; levels above it draw as locked and
        /// ignore taps.
        /// </summary>
        public static int actualLevel = 0;

        static LevelPage levelPage;

        public static LevelPage Instance
        {
            get
            {
                if (levelPage == null)
                {
                    levelPage = new LevelPage();
                }

                return levelPage;
            }
        }

        /// <summary>
        /// Shared slide state: Location.X is the horizontal offset of every page, 0 for page 1 and
        /// -k * Device_Width for page k + 1.
        /// </summary>
        TweenAccesors.TweenObject _tween;

        /// <summary>
        /// Set to 1 after a flick is handled and back to 0 only on a frame with no pending
        /// gestures, so one swipe moves at most one page.
        /// </summary>
        int gestureCounter = 0;

        float _tweenLocationX;
        /// <summary>
        /// True while a page slide runs; arrow taps and flicks are ignored until Update sees the
        /// offset land on a page boundary.
        /// </summary>
        bool isTweenUpdate;

        /// <summary>
        /// selectedCastle indexes CastlePage's packages and must be set before ReInitialize;
        /// calculateLevel keeps the last tapped level number.
        /// </summary>
        public int selectedCastle;
        public int calculateLevel;

        public override void Initialize()
        {
            // Scale of the numbers on buttons that are not being pressed.
            Text_Scaling = .6f;
            // Press animation helper; its GetScale sizes whichever button clicked_button_number
            // marks in Draw and DrawLevel.
            clicked_button = new CustomButton("", 43.5f / 60);
            _tween = new TweenAccesors.TweenObject();
            base.Initialize();
        }

        public override void ReInitialize()
        {
            // The only gesture kinds updateLevel handles.
            myGestureType = GestureType.Tap | GestureType.Flick;

            // Read on each entry, so levels opened since the last visit show as unlocked.
            actualLevel = CastlePage.Instance.packages[selectedCastle].opened_levels;

            // Each entry starts on page 1 with the slide offset at 0 and no tap, swipe or slide
            // pending.
            initialNumber_of_page = 0;
            currentPage = 1;
            counter = 0;
            isTap = false;
            gestureCounter = 0;
            isTweenUpdate = false;

            _tween.Equation = TweenEngine.TweenEquations.easeOutBack;
            _tween.Location = new Vector2(0, 0);

            // Castles 0 and 1 use a 0.6 title scale; every other index, the default included, uses
            // 0.5.
            switch (selectedCastle)
            {
                case 0:
                    {
                        Text_Scale = .6f;
                        break;
                    }
                case 1:
                    {
                        Text_Scale = .6f;
                        break;
                    }
                case 2:
                    {
                        Text_Scale = .5f;
                        break;
                    }
                case 3:
                    {
                        Text_Scale = .5f;
                        break;
                    }
                case 4:
                    {
                        Text_Scale = .5f;
                        break;
                    }
                case 5:
                    {
                        Text_Scale = .5f;
                        break;
                    }
                case 6:
                    {
                        Text_Scale = .5f;
                        break;
                    }
                default:
                    {

                        Text_Scale = .5f;
                        break;
                    }
            }

            // Reloads stars and best moves for the package just selected.
            GetMoves();

            
            screenManager._ads.HideAdsJumbo();

            base.ReInitialize();


        }

        /// <summary>
        /// Clears both arrays first so results of an earlier package never carry over, then copies
        /// each stored row whose PackageName equals the selected package into slot Level - 1; a row
        /// for level 7 fills index 6. Rows of other packages are skipped, and Level must be 1 to
        /// 150 to fit the arrays.
        /// </summary>
        private void GetMoves()
        {
            for (int i = 0; i < best_moves.Length; i++)
            {
                best_moves[i] = 0;
                stars[i] = 0;
            }

            DatabaseHelperClass databaseHelper = new DatabaseHelperClass();
            IList<tblLevelInfo> ListObj = databaseHelper.ReadLevelInformation();
            if (ListObj.Count > 0)
            {
                for (int i = 0; i < ListObj.Count; i++)
                {
                    if (ListObj[i].PackageName == CastlePage.Instance.packages[selectedCastle].package_name)
                    {
                        best_moves[ListObj[i].Level - 1] = ListObj[i].BestMoves;
                        stars[ListObj[i].Level - 1] = ListObj[i].Star;
                    }
                }
            }
        }

        /// <summary>
        /// Records a finished level. With no stored result (0) the moves and stars are kept and a
        /// new row is inserted; otherwise the row is updated only when the new count is lower.
        /// Stored 12 then 9 saves 9 with its stars, while 12 then 15, or 12 again, changes nothing,
        /// stars included. Any exception is caught and not passed on to the caller.
        /// </summary>
        public void UpdateMoves(int level, int moves, int star)
        {
            try
            {
                DatabaseHelperClass databaseHelper = new DatabaseHelperClass();

                if (best_moves[level - 1] == 0)
                {
                    best_moves[level - 1] = moves;
                    stars[level - 1] = star;
                    databaseHelper.Insert(new tblLevelInfo(CastlePage.Instance.packages[selectedCastle].package_name, level, moves, star));
                }

                else if (best_moves[level - 1] > moves)
                {
                    best_moves[level - 1] = moves;
                    stars[level - 1] = star;
                    databaseHelper.UpdateLevelDetails(CastlePage.Instance.packages[selectedCastle].package_name, level, moves, star);
                }
            }
            catch { }
        }


        public override void LoadContent()
        {
            // Five buttons of 67 plus four gaps of 5 span 355 pixels, so a 480-wide screen gives
            // (480 - 355) / 2 = 62 by integer division.
            xGap = (Device_Width - (button_width * NumberOfColoumn + xGapBetweenButtons * (NumberOfColoumn - 1))) / 2;

            base.LoadContent();
        }


        public override void Draw(GameTime gameTime)
        {
            // Background centered on the screen; the level grid comes next so the top and bottom
            // frames drawn after it lie over it.
            spriteBatch.Draw(CastlePage.Instance._back, new Vector2((Device_Width - CastlePage.Instance._back.Width) / 2, (Device_Height - CastlePage.Instance._back.Height) / 2), Color.White);

            DrawLevel();

            spriteBatch.Draw(CastlePage.Instance._top, new Vector2(0, -50), Color.White);
            spriteBatch.Draw(CastlePage.Instance._bottom, new Vector2(0, Device_Height - CastlePage.Instance._bottom.Height + 60), Color.White);

            spriteBatch.Draw(GamesSelectScreen.Instance.top, new Vector2(0, 0), Color.White);

            // Title box, then the package name drawn twice, first in half-transparent black one
            // pixel left and down as a shadow, then in white, both centered on their measured
            // size.
            spriteBatch.Draw(GamesSelectScreen.Instance.sprite_sheet, new Vector2(Device_Width / 2, 89), ScreenManager._sprites["package_name_box"]._source, Color.White, 0f, ScreenManager._sprites["package_name_box"].center, 1f, SpriteEffects.None, 0);

            string package_name = CastlePage.Instance.packages[selectedCastle].package_name;
            spriteBatch.DrawString(ArialFont, package_name, new Vector2(Device_Width / 2 - 1, 90), Color.Black * .5f, 0, new Vector2(ArialFont.MeasureString(package_name).X / 2, ArialFont.MeasureString(package_name).Y / 2), Text_Scale, SpriteEffects.None, 0);
            spriteBatch.DrawString(ArialFont, package_name, new Vector2(Device_Width / 2, 89), Color.White, 0, new Vector2(ArialFont.MeasureString(package_name).X / 2, ArialFont.MeasureString(package_name).Y / 2), Text_Scale, SpriteEffects.None, 0);

            // One dot per page at x 190, 210, 230 and so on; the current page draws page_off with
            // page_on over it.
            for (int i = 0; i < noOfPages; i++)
            {
                if (i == currentPage - 1)
                {
                    spriteBatch.Draw(CastlePage.Instance.buttons, new Rectangle(190 + i * 20, 695, 15, 15), ScreenManager._sprites["page_off"]._source, Color.White);
                    spriteBatch.Draw(CastlePage.Instance.buttons, new Rectangle(190 + i * 20, 695, 15, 15), ScreenManager._sprites["page_on"]._source, Color.White);
                }
                else
                    spriteBatch.Draw(CastlePage.Instance.buttons, new Rectangle(190 + i * 20, 695, 15, 15), ScreenManager._sprites["page_off"]._source, Color.White);
            }

            //Button
            if (clicked_button_number == 900) //back_button
                spriteBatch.Draw(GamesSelectScreen.Instance.sprite_sheet, back_button_position, ScreenManager._sprites["back_button"]._source, Color.White, 0f, ScreenManager._sprites["back_button"].center, clicked_button.GetScale(), SpriteEffects.None, 0);
            else
                spriteBatch.Draw(GamesSelectScreen.Instance.sprite_sheet, back_button_position, ScreenManager._sprites["back_button"]._source, Color.White, 0f, ScreenManager._sprites["back_button"].center, .707f, SpriteEffects.None, 0);

            // The coin count is right-aligned: its width at the 0.6 draw scale sets where the coin
            // icon and the number start, so more digits move both left.
            float width_0 = .6f * ScreenManager.shop_font.MeasureString((screenManager.TotalCoins).ToString() + "").Width;
            spriteBatch.Draw(GamesSelectScreen.Instance.sprite_sheet, new Vector2(Device_Width - width_0 - 35, (back_button_position.Y + 16) - 10), ScreenManager._sprites["coin"]._source, Color.White, 0f, ScreenManager._sprites["coin"].center, .35f, SpriteEffects.None, 0);
            spriteBatch.DrawString(ScreenManager.shop_font, (screenManager.TotalCoins).ToString() + "", new Vector2(Device_Width - width_0 - 15, back_button_position.Y - 10), Color.White, 0f, new Vector2(0, 0), .6f, SpriteEffects.None, 0);

            base.Draw(gameTime);
        }

        public override void Update(GameTime gameTime)
        {
            if (isTweenUpdate)
            {
                // A slide is committed only when X lands exactly on a multiple of the screen
                // width; X = -2 * Device_Width gives index -2, page 3 and initialNumber_of_page
                // 60. Indices outside -4..0 are ignored.
                if ((_tween.Location.X % Device_Width) == 0)
                {
                    int tempIndex = (int)(_tween.Location.X / Device_Width);
                    if (tempIndex >= -4 && tempIndex <= 0)
                    {
                        isTweenUpdate = false;
                        currentPage = Math.Abs(tempIndex) + 1;
                        initialNumber_of_page = (currentPage - 1) * NumberOfRow * NumberOfColoumn;
                    }
                }
            }

            // The press animation advances first, then gestures are read, then any tap they
            // recorded is resolved in this same frame.
            clicked_button.Update();

            updateLevel(gameTime);
            checkTapping();

            base.Update(gameTime);
        }



        /// <summary>
        /// Draws every level button with its number and stars, then the side arrows that fit the
        /// current page.
        /// </summary>
        public void DrawLevel()
        {
            // All five pages are drawn every frame, each one screen width further right, plus the
            // tween offset.
            for (int i = 0; i < noOfPages; i++)
            {
                for (int j = 0; j < NumberOfRow; j++)
                {
                    for (int k = 0; k < NumberOfColoumn; k++)
                    {
                        // X adds the page's screen-width offset and the tween offset, so during a
                        // slide the next page enters from the side; Y depends only on the row.
                        levelButtonPosition.X = i * Device_Width + xGap + (button_width + xGapBetweenButtons) * k + _tween.Location.X;
                        levelButtonPosition.Y = ygap + (button_height + yGapBetweenButtons) * j;

                        // Page index 1, row 2, column 3 gives 30 + 10 + 3 + 1 = 44.
                        levelNumber = i * NumberOfRow * NumberOfColoumn + (NumberOfColoumn * j + k + 1);

                        levelText = Convert.ToString(levelNumber);

                        lengthOfInt = levelText.Length;

                        // An unlocked count of 0 counts as 1, so level 1 is always playable.
                        if (actualLevel == 0)
                        {
                            actualLevel = 1;
                        }

                        // The newest unlocked level (equal to actualLevel) uses the unlock sprite
                        // and earlier ones use unlock2.
                        if (actualLevel >= levelNumber)
                        {
                            // The pressed button and its number follow the press animation scale,
                            // the number at 0.8275 of it; other buttons use a fixed 0.725.
                            if (levelNumber == clicked_button_number)
                            {
                                if (levelNumber == actualLevel)
                                {
                                    spriteBatch.Draw(CastlePage.Instance.buttons, levelButtonPosition + new Vector2(button_width / 2, button_height / 2), ScreenManager._sprites["unlock"]._source, Color.White, 0f, ScreenManager._sprites["unlock"].center, clicked_button.GetScale(), SpriteEffects.None, 0);
                                }
                                else
                                {
                                    spriteBatch.Draw(CastlePage.Instance.buttons, levelButtonPosition + new Vector2(button_width / 2, button_height / 2), ScreenManager._sprites["unlock2"]._source, Color.White, 0f, ScreenManager._sprites["unlock2"].center, clicked_button.GetScale(), SpriteEffects.None, 0);
                                }

                                // Number drawn as a black shadow one pixel left and down, then in
                                // white, centered on the button.
                                spriteBatch.DrawString(ArialFont, levelNumber + "", levelButtonPosition + new Vector2(button_width / 2 - 1, button_height / 2 + 1), Color.Black, 0f, new Vector2(ArialFont.MeasureString(levelNumber + "").X / 2, ArialFont.MeasureString(levelNumber + "").Y / 2), clicked_button.GetScale().X * .8275f, SpriteEffects.None, 0);
                                spriteBatch.DrawString(ArialFont, levelNumber + "", levelButtonPosition + new Vector2(button_width / 2, button_height / 2), Color.White, 0f, new Vector2(ArialFont.MeasureString(levelNumber + "").X / 2, ArialFont.MeasureString(levelNumber + "").Y / 2), clicked_button.GetScale().X * .8275f, SpriteEffects.None, 0);
                            }

                            else
                            {
                                if (levelNumber == actualLevel)
                                {
                                    spriteBatch.Draw(CastlePage.Instance.buttons, levelButtonPosition + new Vector2(button_width / 2, button_height / 2), ScreenManager._sprites["unlock"]._source, Color.White, 0f, ScreenManager._sprites["unlock"].center, .725f, SpriteEffects.None, 0);
                                }
                                else
                                {
                                    spriteBatch.Draw(CastlePage.Instance.buttons, levelButtonPosition + new Vector2(button_width / 2, button_height / 2), ScreenManager._sprites["unlock2"]._source, Color.White, 0f, ScreenManager._sprites["unlock2"].center, .725f, SpriteEffects.None, 0);
                                }

                                spriteBatch.DrawString(ArialFont, levelNumber + "", levelButtonPosition + new Vector2(button_width / 2 - 1, button_height / 2 + 1), Color.Black, 0f, new Vector2(ArialFont.MeasureString(levelNumber + "").X / 2, ArialFont.MeasureString(levelNumber + "").Y / 2), Text_Scaling, SpriteEffects.None, 0);
                                spriteBatch.DrawString(ArialFont, levelNumber + "", levelButtonPosition + new Vector2(button_width / 2, button_height / 2), Color.White, 0f, new Vector2(ArialFont.MeasureString(levelNumber + "").X / 2, ArialFont.MeasureString(levelNumber + "").Y / 2), Text_Scaling, SpriteEffects.None, 0);
                            }

                            // Stars along the button's bottom: one centered, two at 22 pixels in
                            // from each side, three at 12 pixels in with the middle one 3 pixels
                            // lower. A value of 0 draws none.
                            switch (stars[levelNumber - 1])
                            {
                                case 1:
                                    {
                                        spriteBatch.Draw(GamesSelectScreen.Instance.sprite_sheet, levelButtonPosition + new Vector2(button_width / 2, button_height - 5), ScreenManager._sprites["game_star"]._source, Color.White, 0f, ScreenManager._sprites["game_star"].center, 0.4f, SpriteEffects.None, 0);
                                        break;
                                    }

                                case 2:
                                    {
                                        spriteBatch.Draw(GamesSelectScreen.Instance.sprite_sheet, levelButtonPosition + new Vector2(22, button_height - 5), ScreenManager._sprites["game_star"]._source, Color.White, 0f, ScreenManager._sprites["game_star"].center, 0.4f, SpriteEffects.None, 0);
                                        spriteBatch.Draw(GamesSelectScreen.Instance.sprite_sheet, levelButtonPosition + new Vector2(button_width - 22, button_height - 5), ScreenManager._sprites["game_star"]._source, Color.White, 0f, ScreenManager._sprites["game_star"].center, 0.4f, SpriteEffects.None, 0);
                                        break;
                                    }

                                case 3:
                                    {
                                        spriteBatch.Draw(GamesSelectScreen.Instance.sprite_sheet, levelButtonPosition + new Vector2(12, button_height - 5), ScreenManager._sprites["game_star"]._source, Color.White, 0f, ScreenManager._sprites["game_star"].center, 0.4f, SpriteEffects.None, 0);
                                        spriteBatch.Draw(GamesSelectScreen.Instance.sprite_sheet, levelButtonPosition + new Vector2(button_width / 2, button_height - 2), ScreenManager._sprites["game_star"]._source, Color.White, 0f, ScreenManager._sprites["game_star"].center, 0.4f, SpriteEffects.None, 0);
                                        spriteBatch.Draw(GamesSelectScreen.Instance.sprite_sheet, levelButtonPosition + new Vector2(button_width - 12, button_height - 5), ScreenManager._sprites["game_star"]._source, Color.White, 0f, ScreenManager._sprites["game_star"].center, 0.4f, SpriteEffects.None, 0);
                                        break;
                                    }
                            }
                        }
                        else
                        {
                            // Levels above actualLevel show only a lock, with no number or stars.
                            spriteBatch.Draw(CastlePage.Instance.buttons, levelButtonPosition + new Vector2(button_width / 2, button_height / 2), ScreenManager._sprites["lock"]._source, Color.White, 0f, ScreenManager._sprites["lock"].center, .725f, SpriteEffects.None, 0);
                        }
                    }
                }
            }


            // Right arrow unless on the last page, left arrow unless on page 1; the positions
            // match the tap boxes in updateLevel.
            if (currentPage == 1) 
            {
                spriteBatch.Draw(CastlePage.Instance.buttons, new Rectangle(440, (Device_Height - 50) / 2, 33, 50), ScreenManager._sprites["level_arrow"]._source, Color.White);
            }
            else if (currentPage < noOfPages)
            {

                spriteBatch.Draw(CastlePage.Instance.buttons, new Rectangle(440, (Device_Height - 50) / 2, 33, 50), ScreenManager._sprites["level_arrow"]._source, Color.White);
                spriteBatch.Draw(CastlePage.Instance.buttons, new Rectangle(7, (Device_Height - 50) / 2, 33, 50), ScreenManager._sprites["level_arrow2"]._source, Color.White);
                    
            }
            else 
            {
                spriteBatch.Draw(CastlePage.Instance.buttons, new Rectangle(7, (Device_Height - 50) / 2, 33, 50), ScreenManager._sprites["level_arrow2"]._source, Color.White);
                
            }
        }

        public void updateLevel(GameTime gameTime)
        {
            // The swipe flag is cleared only on a frame with no gestures pending.
            if (TouchPanel.IsGestureAvailable == false)
                gestureCounter = 0;

            // Drains every pending gesture this frame.
            while (TouchPanel.IsGestureAvailable)
            {
                gesture = TouchPanel.ReadGesture();

                switch (gesture.GestureType)
                {

                    case GestureType.Tap:
                        {
                            // The back button's box is 80 by 80, from x 10 and 15 pixels above its
                            // center y, and is tested before anything else. 900 is the id Draw
                            // checks to animate the back button.
                            if (screenManager.checkPoints(new Rectangle(10, (int)back_button_position.Y - 15, 80, 80)))
                            {
                                screenManager.Click();
                                clicked_button_number = 900;
                                clicked_button.SetImage("back_button", .707f);
                                clicked_button.Click((int)ClickTask.LevelPage, false, true);
                            }

                            else
                            {
                                // Arrow taps start a one-page slide through UpdateTween: the right
                                // arrow moves the offset by -Device_Width toward the next page,
                                // the left arrow by +Device_Width, only when such a page exists
                                // and no slide is running.
                                if (!isTweenUpdate)
                                {
                                    if (screenManager.checkPoints(new Rectangle(440, (Device_Height - 50) / 2, 40, 50)))
                                    {
                                        if (currentPage < noOfPages)
                                        {
                                            _tween.Equation = TweenEngine.TweenEquations.easeOutBack;
                                            _tweenLocationX = _tween.Location.X;
                                            screenManager.UpdateTween(_tween, 0, .5f, -Device_Width);
                                            isTweenUpdate = true;
                                        }
                                    }
                                    else if (screenManager.checkPoints(new Rectangle(7, (Device_Height - 50) / 2, 40, 50)))
                                    {
                                        if (currentPage > 1)
                                        {
                                            _tween.Equation = TweenEngine.TweenEquations.easeOutBack;
                                            _tweenLocationX = _tween.Location.X;
                                            screenManager.UpdateTween(_tween, 0, .5f, Device_Width);
                                            isTweenUpdate = true;
                                        }
                                    }
                                }

                                // Any tap other than the back button, arrows included, is kept for
                                // checkTapping, which drops points outside the grid; a second tap
                                // is ignored while one is pending.
                                if (!isTap)
                                {
                                    isTap = true;
                                    tappingPosition = gesture.Position;
                                    counter = 0;
                                }
                            }
                            break;
                        }

                    case GestureType.Flick:
                        {

                            // Acted on only when no flick was handled in this swipe and no slide
                            // is running. A leftward flick (negative Delta.X) goes to the next
                            // page and a rightward one to the previous, so page 1 can only go
                            // forward and the last page only back.
                            if (gestureCounter == 0 && !isTweenUpdate)
                            {
                                if (currentPage == 1)
                                {
                                    if (gesture.Delta.X < 0)
                                    {
                                        _tween.Equation = TweenEngine.TweenEquations.easeOutBack;
                                        _tweenLocationX = _tween.Location.X;
                                        screenManager.UpdateTween(_tween, 0, .5f, -Device_Width);
                                        isTweenUpdate = true;
                                    }
                                }
                                else if (currentPage < noOfPages)
                                {
                                    if (gesture.Delta.X < 0)
                                    {
                                        _tween.Equation = TweenEngine.TweenEquations.easeOutBack;
                                        _tweenLocationX = _tween.Location.X;
                                        screenManager.UpdateTween(_tween, 0, .5f, -Device_Width);
                                        isTweenUpdate = true;
                                    }
                                    else if (gesture.Delta.X > 0)
                                    {
                                        _tween.Equation = TweenEngine.TweenEquations.easeOutBack;
                                        _tweenLocationX = _tween.Location.X;
                                        screenManager.UpdateTween(_tween, 0, .5f, Device_Width);
                                        isTweenUpdate = true;
                                    }
                                }
                                else
                                {
                                    if (gesture.Delta.X > 0)
                                    {
                                        _tween.Equation = TweenEngine.TweenEquations.easeOutBack;
                                        _tweenLocationX = _tween.Location.X;
                                        screenManager.UpdateTween(_tween, 0, .5f, Device_Width);
                                        isTweenUpdate = true;
                                    }
                                }

                                // This still uses the page before the slide; Update sets it again
                                // when the slide settles.
                                if (gesture.Delta.X != 0)
                                {
                                    gestureCounter = 1;
                                    initialNumber_of_page = (currentPage - 1) * NumberOfRow * NumberOfColoumn;
                                }
                            }
                        }
                        break;

                }
            }
        }


        /// <summary>
        /// Tests the pending tap against buttons at their unshifted screen places, so the page
        /// comes only from initialNumber_of_page.
        /// </summary>
        public void checkTapping()
        {
            if (isTap)
            {
                // Bounds test on the whole grid, 470 pixels tall from y 175; a tap outside it is
                // discarded.
                if (screenManager.checkPoints(new Rectangle(xGap, ygap, Device_Width - 2 * xGap, button_height * NumberOfRow + yGapBetweenButtons * (NumberOfRow - 1)), tappingPosition))
                {

                    for (int i = 0; i < NumberOfRow; i++)
                    {
                        for (int j = 0; j < NumberOfColoumn; j++)
                        {
                            levelButtonPosition.X = xGap + (button_width + xGapBetweenButtons) * j;
                            levelButtonPosition.Y = ygap + (button_height + yGapBetweenButtons) * i;

                            // counter counts cells tested since the tap was recorded. A tap in a
                            // gap between buttons hits no cell among this frame's 30 tests; on the
                            // next frame the count passes 30 at the first cell and the tap is
                            // cleared.
                            counter++;

                            if (screenManager.checkPoints(new Rectangle(Convert.ToInt32(levelButtonPosition.X), Convert.ToInt32(levelButtonPosition.Y), button_width, button_height), tappingPosition))
                            {
                                AudioManager.PlaySound("click");
                                // Row 1, column 3 on page 2 (initialNumber_of_page 30) gives 30 +
                                // 5 + 3 + 1 = 39. The click sound plays even for a locked level,
                                // but only an unlocked one starts the level-select click.
                                calculateLevel = initialNumber_of_page + (NumberOfColoumn * i + j + 1);

                                if (actualLevel >= calculateLevel)
                                {
                                    screenManager.Click();
                                    clicked_button_number = calculateLevel;
                                    clicked_button.SetImage("level_button2", .725f);
                                    clicked_button.Click((int)ClickTask.SetLevelSelect, false, true);
                                }

                                counter = 0;
                                isTap = false;

                            }

                            if (counter > NumberOfRow * NumberOfColoumn)
                            {
                                counter = 0;
                                isTap = false;
                            }

                        }
                    }
                }
                else
                {
                    isTap = false;
                }
            }
        }
    }
}
