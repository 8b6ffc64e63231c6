/*
 * Runs one level of a pipe-connecting puzzle board. ReInitialize reads the level's line from a
 * text file and hands it to LevelMatrix, which fills game_matrix and builds the FlowPair
 * dictionary; it then sizes a square grid to the screen width. Each Update polls raw touch to map
 * the finger to a cell and drag the held pair, and reads taps for the two header buttons. Once
 * CheckLevelCompleted sets the completion flag, Update plays the pairs' finish effect, then scores
 * stars and switches to the summary screen. Draw paints the grid, the pairs, the pulsing
 * empty-cell warnings and the header counters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

using Shared;
using TweenAccesors;
using TweenEngine;

namespace Flow
{
    class GamePlay : GameScreen
    {
        #region Declarations

        /// <summary>
        /// Cell states are held as strings: "None" after reset, then "Blank" or "Fixed_&lt;n&gt;"
        /// from LevelMatrix. ReInitialize resets the whole 11 by 11 array, not only the current
        /// rows by cols.
        /// </summary>
        public string[,] game_matrix = new string[11,11];
        public int rows = 4, cols = 4;
        public float leftGap = 80, upper_gap=200;

        static GamePlay _instance;
        /// <summary>
        /// Keyed by the pair's number as a string (e.g. "3"), the same text selected_flow holds
        /// while that pair is being dragged.
        /// </summary>
        public Dictionary<string, FlowPair> _list_of_flow_pairs = new Dictionary<string,FlowPair>();
        string video_ad_button = "";

        public float _block_scale;
        int temp_row, temp_col;
        bool canDetectTouch;
        bool is_Level_Complete = false;
        public float grid_size;
        /// <summary>
        /// An empty string means no pair is under the finger; TouchDetection, DragComplete, Update
        /// and Draw all test it that way.
        /// </summary>
        string selected_flow = "";
        bool increase = false;
        /// <summary>
        /// The selected pair's line length when the press began; DragComplete compares against it,
        /// so a touch that leaves the length unchanged does not count as a move.
        /// </summary>
        int current_pipe_in_selected_flow;
        List<Vector2> solution_list = new List<Vector2>();
        int total_blank_spots;
        public float imageWidth;
        public float upperGap;
        public float imageHeight;
        public Texture2D _texblocks;
        Texture2D back_ground, game_top, game_bottom;
        /// <summary>
        /// Gate for the finish effect: ShowEffect jumps it to 15 once every pair reports complete,
        /// which lets Update move on to scoring.
        /// </summary>
        int delay = 0;
        Vector2 circle_pos;
        Color circle_color;
        int sound_number = 0;
        bool some_blocks_left_empty = false;
        /// <summary>
        /// Pulse size for the red empty-cell highlights, driven together with increase; Draw halves
        /// it into an inset.
        /// </summary>
        int gap = 0;
        public int moves = 0;
        float pipe_percent;
        internal Texture2D particle;
        Texture2D circle;
        internal int stars = 0;

        #endregion

        #region Constructors

        public GamePlay()
        {
            isBottomAddAvailable = true;
            isTopAddAvailable = false;
            isServerAddAvailable = false;

            myGestureType = GestureType.Tap | GestureType.DragComplete | GestureType.FreeDrag;
        }

        #endregion

        #region Methods

        public override void LoadContent()
        {
            base.LoadContent();
        }

        public static GamePlay Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GamePlay();
                }
                return _instance;
            }
        }

        public override void Initialize()
        {
            clicked_button = new CustomButton("", 0);
            base.Initialize();
        }

        public override void ReInitialize()
        {
            // Per-level state is reset before loading, and the order matters: LevelMatrix fills
            // game_matrix and the pair dictionary, and the grid size computed below depends on the
            // cols that loading sets.
            GameSummary.can_update_bar = false;
            _list_of_flow_pairs.Clear();
            FlowPair.color_count = 0;
            some_blocks_left_empty = false;
            selected_flow = "";
            stars = 0;
            for (int i = 0; i < 11; ++i)
            {
                for (int j = 0; j < 11; ++j)
                {
                    game_matrix[i, j] = "None";
                }
            }
            is_Level_Complete = false;
            // ReadLevel sets rows and cols from the file; LevelMatrix sets them again from the
            // array bounds, then marks the cells and creates the pairs.
            LevelMatrix.Instance.Level(ReadLevel(CastlePage.GamePlayLevel));

            CastlePage.isGameSummaryPage = false;
            canDetectTouch = true;
            clicked_button_number = -1;
            delay = 0;
            pipe_percent = 0;
            moves = 0;

            // The board is square and spans the full width. For example, a width of 480 with 6
            // columns gives 80-pixel cells.
            grid_size = Device_Width / cols;

            leftGap = 0;
            // Centres the square board vertically by splitting the height left over after a
            // width-sized square evenly above and below it.
            upper_gap = (Device_Height - Device_Width) / 2;
            
            // A 144-pixel cell draws at scale 1, so 80-pixel cells give about 0.556.
            _block_scale = grid_size / 144.0f;

            video_ad_button = "game_video";

            imageWidth = grid_size;
            imageHeight = grid_size;
            upperGap = upper_gap;
            sound_number = 0;
            HelpInitialize();
            screenManager.UpdateButtonStates();
            // Pairs are built during loading, before the scale is known, so their scale can only
            // be applied now.
            foreach (var pair in _list_of_flow_pairs)
            {
                pair.Value.SetScale();
            }

            base.ReInitialize();
            
        }

        /// <summary>
        /// Reads the selected castle package's level file, where each line is one level counted
        /// from 1. Within a line, '#' separates rows and ',' separates cell numbers, so
        /// "1,0,2#0,0,0#1,0,2" becomes a 3 by 3 grid. The column count is taken from the first row.
        /// </summary>
        private int[,] ReadLevel(int gamePlayLevel)
        {
            int[,] level;
            using (Stream stream = TitleContainer.OpenStream(screenManager.xml_folder + "Levels\\" + CastlePage.Instance.packages[LevelPage.Instance.selectedCastle].level_txt_file + ".txt"))
            {
                using (StreamReader reader = new StreamReader(stream))
                {
                    string data = "";
                    int num_rows = 0;
                    // The loop stops on the requested line, leaving data holding that line's text.
                    while ((data = reader.ReadLine()) != null)
                    {
                        num_rows++;
                        if(num_rows==gamePlayLevel)
                            break;
                    }

                    // Now we have one row of data from the file
                    // Set the delimiter for separating data
                    string[] rowdata;

                    rowdata = data.Split('#');
                    rows = rowdata.Length;
                    cols = rowdata[0].Split(',').Length;

                    level = new int[rows, cols];

                    for (int i = 0; i < rows; ++i)
                    {
                        string[] sub_rowdata;
                        
                        sub_rowdata = rowdata[i].Split(',');

                        for (int j = 0; j < cols; ++j)
                        {
                            level[i, j] = Convert.ToInt32(sub_rowdata[j]);
                        }
                    }

                        return level;
                   
                }
            }            
        }

        /// <summary>
        /// Cycles through seven sound names, advancing one step per call: "1" to "6", then "0",
        /// then "1" again.
        /// </summary>
        void PlaySound()
        {
            sound_number++;
            sound_number = sound_number % 7;
            AudioManager.PlaySound(sound_number+"");
        }

        internal void LoadAssetOnThread() // This function is called on Thread for Loading Contents
        {
            _texblocks = LoadAsset<Texture2D>("flow");
            back_ground = LoadAsset<Texture2D>("background");

            game_top = LoadAsset<Texture2D>("game_top");
            game_bottom = LoadAsset<Texture2D>("game_bottom");
            particle = LoadAsset<Texture2D>("star_top");
            circle = LoadAsset<Texture2D>("circle");
        }

        public override void Update(GameTime gameTime)
        {
            // The sprite key for the header video button is switched each frame depending on
            // whether a video is ready; DrawAboveText reads it.
            if (screenManager.Is_Any_Video_Ad_Available())
            {
                video_ad_button = "game_video1";                
            }
            else
            {
                video_ad_button = "game_video";
            }


            TouchDetection();

            clicked_button.Update();

            screenManager.UpdateButtons();

            // Completion handling waits until the summary flag is clear and no drag is in
            // progress.
            if (is_Level_Complete && !CastlePage.isGameSummaryPage && selected_flow=="")
            {
                // delay never counts up here, so ShowEffect keeps animating the pairs every frame
                // until all of them report complete.
                if (delay < 15)
                {
                    ShowEffect();
                }
                else
                {
                    delay = 0;
                    // Stars come from moves against the pair count. With 5 pairs, 5 or fewer moves
                    // give 3 stars, 6 or 7 give 2, and 8 or more give 1.
                    if (moves <= _list_of_flow_pairs.Count)
                    {
                        stars = 3;
                    }
                    else if (moves < _list_of_flow_pairs.Count + 3)
                    {
                        stars = 2;
                    }
                    else
                    {
                        stars = 1;
                    }

                    LevelPage.Instance.UpdateMoves(CastlePage.GamePlayLevel, moves, stars);

                    // Progress advances only when the finished level is the highest unlocked one,
                    // so replaying an earlier level leaves the counters alone.
                    if (CastlePage.GamePlayLevel == LevelPage.actualLevel)
                    {
                        GameSummary.can_update_bar = true;
                        CastlePage.Instance.packages[LevelPage.Instance.selectedCastle].opened_levels++;
                        LevelPage.actualLevel++;
                        CastlePage.UpdateMainLevel(CastlePage.Instance.packages[LevelPage.Instance.selectedCastle].data_base_id);
                        GamesSelectScreen.Instance.UpdateLevel(3);
                        CastlePage.Instance.packages[LevelPage.Instance.selectedCastle].UnlockNextPackage(true);
                    }
                    // Setting this flag stops the completion branch from running again on the next
                    // frame.
                    CastlePage.isGameSummaryPage = true;
                    screenManager.setCurrentScreen(GameSummary.Instance, true, false);
                }
            }


            // CheckLevelCompleted starts the pulse with gap at 0. It climbs to 14, then swings
            // between 6 and 14 one step per frame until the next press clears the warning.
            if (some_blocks_left_empty)
            {
                if (increase)
                {
                    if (gap < 14)
                        gap += 1;
                    else
                        increase = false;
                }
                else
                {
                    if (gap > 6)
                        gap -= 1;
                    else
                        increase = true;
                }
            }

            base.Update(gameTime);
        }

        /// <summary>
        /// Advances each pair's finish animation, then sets delay to 15 only when every pair
        /// reports complete, which ends the wait in Update.
        /// </summary>
        private void ShowEffect()
        {
            foreach (var pair in _list_of_flow_pairs)
            {
                pair.Value.Update();
            }

            foreach (var pair in _list_of_flow_pairs)
            {
                if (!pair.Value.complete)
                    return;
            }

            delay = 15;
        }

        /// <summary>
        /// Only a single-finger touch state drives dragging, so frames with several touches are
        /// ignored. Gestures are drained separately afterwards for the header buttons.
        /// </summary>
        private void TouchDetection()
        {
            TouchCollection touches = TouchPanel.GetState();

            if (touches.Count == 1)
            {
                TouchLocation touch = touches[0];

                switch (touch.State)
                {
                    #region Pressed

                    case TouchLocationState.Pressed:
                        if (canDetectTouch)
                        {
                            // Converts the screen position to a cell, giving -1,-1 outside the
                            // board, and stores the world position for the finger circle.
                            RowColumn(out temp_row, out temp_col,Vector2(touch.Position.X, touch.Position.Y));

                            // A new selection happens only when no pair is already held, and the
                            // first pair whose IsFlowSelected accepts the cell wins.
                            if (selected_flow == "")
                            {
                                some_blocks_left_empty = false;
                                foreach (var pair in _list_of_flow_pairs)
                                {
                                    if (pair.Value.IsFlowSelected(temp_row, temp_col))
                                    {
                                        // Line length at press time, which DragComplete uses to
                                        // decide whether this touch made a move.
                                        current_pipe_in_selected_flow = pair.Value._list_of_line.Count;
                                        circle_color = pair.Value.back_color;
                                        pair.Value.StartScaleAnim();
                                        selected_flow = pair.Value.flow_index + "";
                                        break;
                                    }
                                }
                            }
                            if (selected_flow != "")
                            {
                               _list_of_flow_pairs[selected_flow].Drag(temp_row, temp_col);
                            }
                        }

                        break;

                    #endregion

                    #region Move

                    case TouchLocationState.Moved:
                        if (canDetectTouch)
                        {
                            RowColumn(out temp_row, out temp_col, Vector2(touch.Position.X, touch.Position.Y));
                            if (selected_flow != "")
                            {
                                _list_of_flow_pairs[selected_flow].Drag(temp_row, temp_col);
                            }
                        }

                        break;

                    #endregion

                    #region Released

                    // Release ends the drag even while touch detection is switched off.
                    case TouchLocationState.Released:
                        {
                            DragComplete();
                        }

                        break;

                    #endregion

                    default:

                        break;
                }
            }

            while (TouchPanel.IsGestureAvailable)
            {
                gesture = TouchPanel.ReadGesture();
                if (gesture.GestureType == GestureType.Tap)
                {
                    // When the shared button handler reports a hit and isClickOnAdd is true, the
                    // remaining gestures this frame are left unread.
                    if (screenManager.TouchDetectionForButtons())
                        if (screenManager.isClickOnAdd())
                            break;

                    //Video button
                    if (this.screenManager.checkPoints(this.Rectangle(340, 10, 60, 61)))
                    {
                        // The 340..400 by 10..71 hit box is centred on x 370, where DrawAboveText
                        // draws the video button; clicked_button_number tells DrawAboveText which
                        // button to animate.
                        this.screenManager.Click();
                        this.clicked_button_number = 1;
                        this.clicked_button.SetImage("video", 0.64f);
                        clicked_button.Click((int)ClickTask.FreeCoins, false, true);
                    }
                    else if (this.screenManager.checkPoints(this.Rectangle(410, 10, 60, 61)))
                    {
                        // The settings hit box is centred on x 440, matching the drawn settings
                        // icon.
                        this.screenManager.Click();
                        this.clicked_button_number = 2;
                        this.clicked_button.SetImage("setting", 0.64f);
                        clicked_button.Click((int)ClickTask.Settings, false, true);
                    }
                }
                else if (gesture.GestureType == GestureType.FreeDrag)
                {
                    // After completion disables touch, a free-drag gesture stops the drain and
                    // leaves any later gestures queued for the next frame.
                    if (!canDetectTouch)
                        return;
                }
            }
        }

        /// <summary>
        /// Every pair gets RemoveSingleElement, and the selected pair's new line length is compared
        /// with its length at press time. A change counts as exactly one move, however far the
        /// finger travelled. The percentage is then refreshed and the selection cleared.
        /// </summary>
        private void DragComplete(bool update_move = true)
        {
            if (selected_flow != "")
            {
                int temp_count = 0;
                foreach (var pair in _list_of_flow_pairs)
                {
                    pair.Value.RemoveSingleElement();
                    if (selected_flow == pair.Value.flow_index + "")
                    {
                        temp_count = pair.Value._list_of_line.Count;
                    }
                }
                if (current_pipe_in_selected_flow != temp_count)
                {
                    moves++;
                }
                Calculate_Percentage();
                selected_flow = "";
            }
        }

        public void StepBack()
        {

        }
       
        /// <summary>
        /// Collects and counts every "Blank" cell of the current board before passing the first one
        /// to CheckForSolution.
        /// </summary>
        void FindSolution()
        {
            total_blank_spots = 0;
            List<Vector2> BlankSpots = new List<Vector2>();
            for (int i = 0; i < rows; ++i)
            {
                for (int j = 0; j < cols; ++j)
                {
                    if (game_matrix[i, j] == "Blank")
                    {
                        BlankSpots.Add(Vector2(i, j));
                        total_blank_spots++;
                    }
                }
            }

            while (BlankSpots.Count > 0)
            {
                CheckForSolution((int)BlankSpots[0].X, (int)BlankSpots[0].Y);
            }
        }

        void CheckForSolution(int row,int col)
        {

        }

        /// <summary>
        /// Hit-tests the last read gesture's position against each cell in row-major order; row and
        /// col stay -1 when no cell matches.
        /// </summary>
        private void RowColumn(out int row, out int col)
        {
            circle_pos = screenManager._camera.ScreenToWorld(gesture.Position);
            row = -1;
            col = -1;
            for (int row_no = 0; row_no < rows; ++row_no)
            {
                for (int col_no = 0; col_no < cols; ++col_no)
                {
                    if (screenManager.checkPoints(Vector2(leftGap + (col_no * grid_size), upper_gap + (row_no * grid_size)), (int)grid_size, (int)grid_size))
                    {
                        row = row_no;
                        col = col_no;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Each cell's rectangle starts at leftGap plus col times grid_size, and at upper_gap plus
        /// row times grid_size. With 80-pixel cells and upper_gap 160, y 250 falls in row 1.
        /// </summary>
        private void RowColumn(out int row, out int col,Vector2 pos)
        {
            circle_pos = screenManager._camera.ScreenToWorld(pos);
            row = -1;
            col = -1;
            for (int row_no = 0; row_no < rows; ++row_no)
            {
                for (int col_no = 0; col_no < cols; ++col_no)
                {
                    if (screenManager.checkPoints(Rectangle((int)(leftGap + (col_no * grid_size)), (int)(upper_gap + (row_no * grid_size)), (int)grid_size, (int)grid_size), pos))
                    {
                        row = row_no;
                        col = col_no;
                        return;
                    }
                }
            }
        }

        public override void Draw(GameTime gameTime)
        {
            spriteBatch.Draw(screenManager.blank, this.Rectangle(0, 0, Device_Width, Device_Height), ColorUpdate(7, 19, 34, 255));

            for (int row = 0; row < rows; ++row)
            {
                for (int col = 0; col < cols; ++col)
                {
                    // Each cell is drawn 1 pixel in from every edge, so a 2-pixel line of the
                    // backdrop shows between neighbours.
                    spriteBatch.Draw(screenManager.blank, this.Rectangle((int)(leftGap + (col * grid_size)) + 1, (int)(upper_gap + (row * grid_size)) + 1, (int)grid_size - 2, (int)grid_size - 2), ColorUpdate(33, 44, 57, 255));
                }
            }

            foreach (var pair in _list_of_flow_pairs)
            {
                pair.Value.Draw(spriteBatch);
            }

            // The header and footer images are shifted 30 pixels past the top and bottom screen
            // edges.
            spriteBatch.Draw(game_top, Vector2(0, -30), Color.White);
            spriteBatch.Draw(game_bottom, Vector2(0, Device_Height - game_bottom.Height + 30), Color.White);

            if (some_blocks_left_empty)
            {
                // Halving gap gives an inset of 3 to 7 pixels once the pulse is running, so the
                // red squares shrink and grow inside their cells.
                int inset = gap / 2;
                for (int row = 0; row < rows; ++row)
                {
                    for (int col = 0; col < cols; ++col)
                    {
                        if (game_matrix[row, col] == "Blank")
                        {
                            spriteBatch.Draw(screenManager.blank, this.Rectangle((int)(leftGap + (col * grid_size)) + 1 + inset, (int)(upper_gap + (row * grid_size)) + 1 + inset, (int)grid_size - 2 - 2 * inset, (int)grid_size - 2 - 2 * inset), Color.Red);
                        }
                    }
                }

                // The text is drawn at half scale, so half its measured width is used to centre
                // it.
                spriteBatch.DrawString(GameScreen.gameFont, "Fill Entire Board", Vector2((Device_Width - 0.5f * gameFont.MeasureString("Fill Entire Board").X) / 2, 100), Color.Red, 0, Vector2(0, 0), 0.5f, SpriteEffects.None, 0);
            }

            if (selected_flow != "")
            {
                // Translucent circle under the finger in the held pair's colour, centred on its
                // texture and sized at 3.5 times the block scale.
                spriteBatch.Draw(circle, circle_pos, null, circle_color * 0.35f, 0, Vector2(circle.Width / 2, circle.Height / 2), _block_scale * 3.5f, SpriteEffects.None, 0);
            }

            screenManager.DrawBottomForGamePlay();

            DrawAboveText();
            base.Draw(gameTime);
        }

        /// <summary>
        /// The button named by clicked_button_number is drawn with clicked_button's animated scale,
        /// while the other stays at 0.64. The move, best, pipe, level and size labels follow.
        /// </summary>
        private void DrawAboveText()
        {

            if (clicked_button_number == 1)
            {
                spriteBatch.Draw(GamesSelectScreen.Instance.sprite_sheet, Vector2(370, 40.5f), ScreenManager._sprites[video_ad_button]._source, Color.White, 0, ScreenManager._sprites[video_ad_button].center, clicked_button.GetScale(), SpriteEffects.None, 0);
                spriteBatch.Draw(GamesSelectScreen.Instance.sprite_sheet, Vector2(440, 40.5f), ScreenManager._sprites["setting"]._source, Color.White, 0f, ScreenManager._sprites["setting"].center, 0.64f, SpriteEffects.None, 0);
            }
            else if (clicked_button_number == 2)
            {
                spriteBatch.Draw(GamesSelectScreen.Instance.sprite_sheet, Vector2(370, 40.5f), ScreenManager._sprites[video_ad_button]._source, Color.White, 0, ScreenManager._sprites[video_ad_button].center, 0.64f, SpriteEffects.None, 0);
                spriteBatch.Draw(GamesSelectScreen.Instance.sprite_sheet, Vector2(440, 40.5f), ScreenManager._sprites["setting"]._source, Color.White, 0, ScreenManager._sprites["setting"].center, clicked_button.GetScale(), SpriteEffects.None, 0);
            }
            else
            {
                spriteBatch.Draw(GamesSelectScreen.Instance.sprite_sheet, Vector2(370, 40.5f), ScreenManager._sprites[video_ad_button]._source, Color.White, 0, ScreenManager._sprites[video_ad_button].center, 0.64f, SpriteEffects.None, 0);
                spriteBatch.Draw(GamesSelectScreen.Instance.sprite_sheet, Vector2(440, 40.5f), ScreenManager._sprites["setting"]._source, Color.White, 0, ScreenManager._sprites["setting"].center, 0.64f, SpriteEffects.None, 0);
            }
           
            spriteBatch.DrawString(GameScreen.ArialFont, " Free\nCoins", Vector2(351, 75), Color.White, 0, Vector2(0, 0), 0.3f, SpriteEffects.None, 0);

            string value = "Move: " + moves + "/" + _list_of_flow_pairs.Count;

            // The move count turns red once it exceeds the pair count, the point where Update
            // stops awarding 3 stars.
            spriteBatch.DrawString(GameScreen.ArialFont, value, Vector2(5, 120), moves > _list_of_flow_pairs.Count ? Color.Red : Color.White, 0, Vector2(0, 0), 0.45f, SpriteEffects.None, 0);
            // best_moves is indexed from 0, while level numbers start at 1.
            value = "Best: " + LevelPage.Instance.best_moves[CastlePage.GamePlayLevel - 1];
            spriteBatch.DrawString(GameScreen.ArialFont, value, Vector2((Device_Width - 0.45f * GameScreen.ArialFont.MeasureString(value).X) / 2, 120), Color.White, 0, Vector2(0, 0), 0.45f, SpriteEffects.None, 0);
            value = "Pipe: " + (int)pipe_percent + "%";
            // Right-aligned 5 pixels from the edge, using the measured width at the 0.45 draw
            // scale.
            spriteBatch.DrawString(GameScreen.ArialFont, value, Vector2(Device_Width - 0.45f * GameScreen.ArialFont.MeasureString(value).X - 5, 120), Color.White, 0, Vector2(0, 0), 0.45f, SpriteEffects.None, 0);

            value = "Level: " + CastlePage.GamePlayLevel;
            spriteBatch.DrawString(GameScreen.ArialFont, value, Vector2(10,20), Color.White, 0, Vector2(0, 0), 0.55f, SpriteEffects.None, 0);

            float value_width = 0.55f * GameScreen.ArialFont.MeasureString(value).X;

            value = rows + "X" + cols;
            // The board size label is placed 20 pixels after the level label's scaled width.
            spriteBatch.DrawString(GameScreen.ArialFont, value, Vector2(value_width + 20, 23), Color.DarkSlateGray, 0, Vector2(0, 0), 0.45f, SpriteEffects.None, 0);
        }

        /// <summary>
        /// True only when every pair reports both ends connected; an empty dictionary gives true.
        /// </summary>
        public bool isAllFlowConnected()
        {
            foreach (var pair in _list_of_flow_pairs)
            {
                if (!pair.Value.Is_Flow_End_Connected())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Completion needs every pair connected and no "Blank" cell left. A connected but unfilled
        /// board switches on the red warning and restarts its pulse from 0. A full board marks the
        /// level complete and stops touch input.
        /// </summary>
        public void CheckLevelCompleted()
        {
            Calculate_Percentage();
            if (!isAllFlowConnected())
                return;

            for (int row = 0; row < rows; ++row)
            {
                for (int col = 0; col < cols; ++col)
                {
                    if (game_matrix[row, col] == "Blank")
                    {
                        some_blocks_left_empty = true;
                        increase = true;
                        gap = 0;
                        return;
                    }
                }
            }
            is_Level_Complete = true;
            canDetectTouch = false;
        }

        /// <summary>
        /// Each cell is worth 100 divided by the cell count, multiplied by each pair's
        /// GetListCount. On a 5 by 5 board, each counted piece adds 4 percent.
        /// </summary>
        public void Calculate_Percentage()
        {
            pipe_percent = 0;
            float total_pieces = rows * cols;
            float each_piece_value = 100 / total_pieces;
            foreach (var pair in _list_of_flow_pairs)
            {
                pipe_percent += (each_piece_value * pair.Value.GetListCount());
            }
        }

        public void HelpInitialize()
        {
        }

        #endregion
    }
}
